/*
 * Asks a detector for its name. The reply text is stored either as one location or, when the
 * detector has two or more inputs, as one fixed-width location per input.
 */
using System;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.Protocol
{
  /// <summary>
  ///  Get Device Name (0x72) command
  /// </summary>
  internal class DeviceNameRequest : DetectorRequest<Detector>
  {
    public DeviceNameRequest(Detector d)
      : base(d, CommandID.GetDeviceName, CommandResponseID.DeviceName)
    {
    }

    /// <summary>
    /// The request itself carries no data bytes.
    /// </summary>
    public override byte DataSize => 0;

    protected override bool IsValidResponseDataSize(int readerDataSize)
    {
      // Replies with fewer than 5 data bytes are rejected before parsing.
      return readerDataSize >= 5;
    }

    protected override void ParseResponseData(IPacketReader reader)
    {
      ParseResponseData(reader, Detector);
    }

    /// <summary>
    /// Static, and takes the detector as an argument, so the parsing does not need a request
    /// instance.
    /// </summary>
    public static void ParseResponseData(IPacketReader reader, Detector detector)
    {
      if (detector.InputLocations.Count < 2)
      {
        string location = reader.ReadString(0, reader.DataSize);
        detector.Location.Set(location);
        return;
      }

      for (int i = 0; i < detector.InputLocations.Count; i++)
      {
        // With three inputs each slot is 20 bytes, so input 2 starts at 40. A slot that starts at
        // or beyond DataSize gets an empty string.
        int start = i * GetMaxLocationLength(detector);

        string location;
        if (start < reader.DataSize)
          location = reader.ReadString(start, GetMaxLocationLength(detector));
        else
          location = string.Empty;

        detector.InputLocations[i].Set(location);
      }
    }

    public static int GetMaxLocationLength(Detector detector)
    {
      // Two or more inputs split the name into 20-byte slots; a single input may use up to 100
      // bytes.
      if (detector.InputLocations.Count > 1)
        return 20;
      return 100;
    }
  }
}
