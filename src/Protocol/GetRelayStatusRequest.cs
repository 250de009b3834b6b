/*
 * Asks the detector for its output relay contact settings with an empty request, accepts a reply
 * of any data size and leaves the decoding to RelayStatusResponse.
 */
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;

namespace DetectorControlPanel.Protocol
{
  internal class GetRelayStatusRequest : DetectorRequest<Detector>
  {
    public GetRelayStatusRequest(Detector d)
      : base(d, CommandID.GetOutputRelayStatus, CommandResponseID.OutputRelayStatus)
    {
    }

    public override byte DataSize => 0;

    protected override bool IsValidResponseDataSize(int readerDataSize)
    {
      // There is no size check here; RelayStatusResponse reads at most
      // RelayContactSettings.MaxCount bytes of whatever arrives.
      return true;
    }

    protected override void ParseResponseData(IPacketReader reader)
    {
      RelayStatusResponse.ParseResponseData(reader, Detector);
    }
  }
}
