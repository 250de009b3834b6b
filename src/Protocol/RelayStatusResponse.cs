/*
 * Decodes a relay status reply in which each data byte describes one relay. Bit 0x40 set means
 * normally open and clear means normally closed, and the result replaces the detector's relay
 * settings.
 */
using System;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Relays;

namespace DetectorControlPanel.Protocol
{
  internal static class RelayStatusResponse
  {
    public const byte RelaySettingsMask = 0x40;

    public static void ParseResponseData(IPacketReader reader, Detector detector)
    {
      // Reads at most RelayContactSettings.MaxCount bytes, ignoring any extra ones; an empty reply
      // yields zero relays.
      int relayCount = Math.Min(RelayContactSettings.MaxCount, reader.DataSize);

      var builder = new RelayContactSettingBuilder(relayCount);

      for (int i = 0; i < relayCount; i++)
      {
        byte status = reader.ReadByte(i);

        RelayContacts relayContact = RelayContacts.NormallyClosed;
        if ((status & RelaySettingsMask) != 0)
          relayContact = RelayContacts.NormallyOpened;

        builder.SetContact(i, relayContact);
      }

      detector.RelaySettings.Set(builder.GetSettings());
    }
  }
}
