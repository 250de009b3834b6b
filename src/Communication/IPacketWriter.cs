/*
 * Writes into a packet's data area; every offset counts from the first data byte, not from the
 * packet start.
 */
namespace DetectorControlPanel.Communication
{
  using System;

  internal interface IPacketWriter
  {
    void WriteByte(Int32 offset, Byte data);

    void WriteMaskOr(Int32 offset, Byte mask);

    void WriteMaskAnd(Int32 offset, Byte mask);

    void WriteUInt16(Int32 offset, UInt16 value);

    void WriteString(Int32 offset, Int32 count, String text);

    void WriteRawData(Byte[] rawData);
  }
}
