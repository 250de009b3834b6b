/*
 * Writes relay contact settings to the detector as one byte per relay, with bit 0x40 for normally
 * open. The reply is read with the same decoder GetRelayStatusRequest uses, so the detector's
 * stored settings come from what the device reports back.
 */
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Relays;

namespace DetectorControlPanel.Protocol
{
  internal class SetRelayStatusRequest : DetectorRequest<Detector>
  {
    private readonly RelayContactSettings m_relayStatus;

    public SetRelayStatusRequest(Detector d, RelayContactSettings relayStatus)
      : base(d, CommandID.SetOutputRelayStatus, CommandResponseID.OutputRelayStatus)
    {
      m_relayStatus = relayStatus;
    }

    public override byte DataSize => (byte) m_relayStatus.Count;

    public override void WriteData(IPacketWriter writer)
    {
      for (int i = 0; i < m_relayStatus.Count; i++)
      {
        // For example, the settings closed, open, closed are sent as 00 40 00.
        byte state = 0;
        if (m_relayStatus[i] == RelayContacts.NormallyOpened)
          state = RelayStatusResponse.RelaySettingsMask;

        writer.WriteByte(i, state);
      }
    }

    protected override bool IsValidResponseDataSize(int readerDataSize)
    {
      // Any reply size is accepted; the decoder itself stops at MaxCount bytes.
      return true;
    }

    protected override void ParseResponseData(IPacketReader reader)
    {
      RelayStatusResponse.ParseResponseData(reader, Detector);
    }
  }
}
