/*
 * Reads the parameters of one sensor of a triboelectric detector, sending the sensor ID as the
 * payload. Increment steps the ID through the range from minimum to maximum, so repeated polling
 * visits every sensor in turn.
 */
using DetectorControlPanel.Model;
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Triboelectric
{
    class DetectorParametersRequest : DetectorRequest<Model.Triboelectric.TriboelectricDetector>, IIncrementableRequest
    {
        public DetectorParametersRequest(Model.Triboelectric.TriboelectricDetector d, int minSensorId, int maxSensorId) : 
            base(d, CommandID.GetDeviceParameters, CommandResponseID.DeviceParameters)
        {
            m_minSensorId = minSensorId;
            m_maxSensorId = maxSensorId;
            m_sensorId = m_minSensorId;
        }

        public override byte DataSize
        {
            get { return 1; }
        }

        public override void WriteData(IPacketWriter writer)
        {
            base.WriteData(writer);
            writer.WriteByte(0, (byte)m_sensorId);
        }

        protected override bool IsValidResponseDataSize(int readerDataSize)
        {
            return DetectorParametersResponse.DataSize == readerDataSize;
        }

        protected override void ParseResponseData(IPacketReader reader)
        {
            // The parser rejects a reply whose sensor byte differs from m_sensorId, so Increment
            // must not run between sending the request and parsing its reply.
            DetectorParametersResponse.ParseResponseData(reader, Detector, m_sensorId);
        }

        void IIncrementableRequest.Increment()
        {
            // With minimum 1 and maximum 3 the ID goes 1, 2, 3, 1; when the minimum is not below
            // the maximum the ID stays fixed.
            if (m_minSensorId < m_maxSensorId)
            {
                if (m_sensorId == m_maxSensorId)
                {
                    m_sensorId = m_minSensorId;
                }
                else
                {
                    ++m_sensorId;
                }
            }
        }

        int m_sensorId;
        readonly int m_minSensorId;
        readonly int m_maxSensorId;
    }
}
