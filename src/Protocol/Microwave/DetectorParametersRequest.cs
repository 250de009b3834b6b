/*
 * Asks a microwave detector for its parameter block by sending a one-byte payload. A reply of the
 * expected length goes to the shared parameter parser, which fills the detector model.
 */
using DetectorControlPanel.Model;
using DetectorControlPanel.Communication;

namespace DetectorControlPanel.Protocol.Microwave
{
    class DetectorParametersRequest : DetectorRequest<Model.Microwave.MicrowaveDetector>
    {
        public DetectorParametersRequest(Model.Microwave.MicrowaveDetector detector) : 
            base(detector, CommandID.GetDeviceParameters, CommandResponseID.DeviceParameters)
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
            // Only a reply of exactly 25 bytes passes; any other length fails this check before
            // parsing.
            return DetectorParametersResponse.DataSize == readerDataSize;
        }

        protected override void ParseResponseData(IPacketReader reader)
        {
            DetectorParametersResponse.ParseResponseData(reader, Detector);
        }
    }
}
