/*
 * Polls a microwave detector's signal level by sending a fixed one-byte payload. A reply of
 * exactly 17 bytes goes to the signal-level parser, which updates voltage, gain and signal
 * details.
 */
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Microwave
{
    class SignalLevelRequest : DetectorRequest<Model.Microwave.MicrowaveDetector>
    {
        public SignalLevelRequest(Model.Microwave.MicrowaveDetector d)
            : base(d, CommandID.GetSignalLevel, CommandResponseID.SignalLevel)
        {
        }

        public override byte DataSize
        {
            get { return 1; }
        }

        public override void WriteData(IPacketWriter writer)
        {
            writer.WriteByte(0, 1);
        }

        protected override bool IsValidResponseDataSize(int readerDataSize)
        {
            // Exactly 17 bytes are accepted; the parser's furthest read is the gain byte at offset
            // 14.
            return 17 == readerDataSize;
        }

        protected override void ParseResponseData(IPacketReader reader)
        {
            SignalLevelResponse.ParseResponseData(reader, Detector);
        }
    }
}
