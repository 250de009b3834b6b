/*
 * Holds a raw parameter block and writes a device address into the byte at index 24 when the block
 * is longer than 24 bytes.
 */
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.Protocol
{
  internal class RawParametersData : IRawParametersData
  {
    public byte[] RawData { get; private set; }

    public void SetAddressInRawData(byte address)
    {
      if (RawData != null && RawData.Length > 24)
        RawData[24] = address;
    }

    public void SetRawData(byte address, byte[] data)
    {
      // The array is stored by reference, so the address write also changes the caller's array; a
      // null array is accepted and skipped.
      RawData = data;
      SetAddressInRawData(address);
    }
  }
}
