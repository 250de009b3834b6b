/*
 * Turns calibration mode on or off by sending one byte, 1 or 0, and parses the 10-byte reply as a
 * device state, the same way DeviceStateRequest does.
 */
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;

namespace DetectorControlPanel.Protocol
{
  internal class SetDeviceModeRequest : DetectorRequest<Detector>
  {
    private readonly byte m_calibration;

    public SetDeviceModeRequest(
      Detector d,
      bool calibration)
      : base(
        d,
        CommandID.SetDeviceMode,
        CommandResponseID.DeviceState)
    {
      m_calibration = calibration ? (byte)1 : (byte)0; 
    }

    public override byte DataSize => 1;

    public override void WriteData(IPacketWriter writer)
    {
      writer.WriteByte(0, m_calibration);
    }

    protected override bool IsValidResponseDataSize(int readerDataSize)
    {
      // Any reply size other than 10 is rejected before ParseState runs.
      return 10 == readerDataSize;
    }

    protected override void ParseResponseData(IPacketReader reader)
    {
      Detector.ParseState(reader);
    }
  }
}
