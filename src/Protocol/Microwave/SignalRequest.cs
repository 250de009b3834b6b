/*
 * Requests signal samples from a microwave detector by sending one sensor-number byte, which is 11
 * unless the caller passes another. Any reply at least as long as the signal parser's minimum is
 * accepted, so replies carrying different amounts of data are all parsed.
 */
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Microwave
{
    class SignalRequest : DetectorRequest<Model.Microwave.MicrowaveDetector>
    {
        public SignalRequest(Model.Microwave.MicrowaveDetector detector, byte sensorNumber = 11) : 
            base(detector, CommandID.GetSignal, CommandResponseID.Signal)
        {
            m_sensorNumber = sensorNumber;
        }

        public override byte DataSize
        {
            get { return 1; }
        }

        public override void WriteData(IPacketWriter writer)
        {
            writer.WriteByte(0, m_sensorNumber);
        }

        protected override bool IsValidResponseDataSize(int rawDataSize)
        {
            return rawDataSize >= SignalResponse.MinimalRawDataSize;
        }

        protected override void ParseResponseData(IPacketReader reader)
        {
            SignalResponse.ParseSignalResponse(reader, Detector);
        }

        private readonly byte m_sensorNumber;
    }
}
