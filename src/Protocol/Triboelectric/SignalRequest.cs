/*
 * Requests signal samples for one triboelectric input and band by sending sensor number * 10 plus
 * 1 for F1 or 2 for F2; for example, sensor 2 on F1 gives 21. The reply must be at least the
 * minimum length and is parsed against that same argument.
 */
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Triboelectric
{
    class SignalRequest : DetectorRequest<Model.Triboelectric.TriboelectricDetector>
    {
        public SignalRequest(Model.Triboelectric.TriboelectricDetector detector, int sensorNumber, FrequencyBand frequencyBand) : 
            base(detector, CommandID.GetSignal, CommandResponseID.Signal)
        {
            m_requestParameter = (byte)(sensorNumber * 10);
            m_requestParameter += (byte)(frequencyBand == FrequencyBand.F1 ? 1 : 2);
        }

        public override byte DataSize
        {
            get { return 1; }
        }

        public override void WriteData(IPacketWriter writer)
        {
            writer.WriteByte(0, m_requestParameter);
        }

        protected override bool IsValidResponseDataSize(int rawDataSize)
        {
            // A reply of exactly the minimum length passes this check but carries no samples.
            return rawDataSize >= SignalResponse.MinimalRawDataSize;
        }

        protected override void ParseResponseData(IPacketReader reader)
        {
            SignalResponse.ParseSignalResponse(reader, Detector, m_requestParameter);
        }

        private readonly byte m_requestParameter;
    }
}
