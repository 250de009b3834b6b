/*
 * Polls the signal level of one triboelectric sensor, sending its number as a one-byte payload and
 * accepting only 17-byte replies. Increment steps the number from the starting sensor up to the
 * given maximum and then back to the start, so repeated polls cycle through the sensors.
 */
using DetectorControlPanel.Model;
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Triboelectric
{
    class SignalLevelRequest : DetectorRequest<Model.Triboelectric.TriboelectricDetector>, IIncrementableRequest
    {
        public SignalLevelRequest(Model.Triboelectric.TriboelectricDetector d, int sensorNum, int maxDataValue) : 
            base(d, CommandID.GetSignalLevel, CommandResponseID.SignalLevel)
        {
            m_sensorNum = sensorNum;
            m_minDataValue = sensorNum;
            m_maxDataValue = maxDataValue;
        }

        public override byte DataSize
        {
            get { return 1; }
        }

        public override void WriteData(IPacketWriter writer)
        {
            writer.WriteByte(0, (byte)m_sensorNum);
        }

        protected override bool IsValidResponseDataSize(int readerDataSize)
        {
            return 17 == readerDataSize;
        }

        protected override void ParseResponseData(IPacketReader reader)
        {
            SignalLevelResponse.ParseResponseData(reader, Detector, m_sensorNum);
        }

        public void Increment()
        {
            // The starting number acts as the lower bound: starting at 2 with maximum 4 gives 2,
            // 3, 4, 2. If the maximum is not above the start, the number never changes.
            if (m_minDataValue < m_maxDataValue)
            {
                if (m_sensorNum == m_maxDataValue)
                {
                    m_sensorNum = m_minDataValue;
                }
                else
                {
                    ++m_sensorNum;
                }
            }
        }

        int m_sensorNum;
        readonly int m_minDataValue;
        readonly int m_maxDataValue;
    }
}
