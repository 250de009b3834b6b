/*
 * Builds an outgoing packet in a caller-supplied buffer. The header is the start byte, device
 * address, command and data size; the request's own data follows, written through IPacketWriter,
 * then the checksum, for 5 + DataSize bytes in all.
 */
namespace DetectorControlPanel.Communication
{
  using System;
  using System.Text;

  using DetectorControlPanel.Protocol;

  internal class RequestPacket : Packet, IPacketWriter
  {
    private const Int32 MinimalSize = 5;

    private const Int32 DataSizeIndex = 3;
    private const Int32 DataIndex = 4;

    private readonly Byte[] m_buffer;
    private readonly Encoding m_encoding;

    public RequestPacket(Byte[] buffer, Encoding encoding)
    {
      m_buffer = buffer;
      m_encoding = encoding;
    }

    public Int32 FillBuffer(Request r)
    {
      //в исходном буфере заполняем заголовок пакета
      m_buffer[0] = StartByte;
      m_buffer[1] = r.DeviceAddress;
      m_buffer[2] = r.Command;
      m_buffer[DataSizeIndex] = r.DataSize;

      //запись данных
      r.WriteData(this);

      // Example: DataSize 6 gives 11 bytes, with the checksum at index 10 summed over indices 1 to
      // 9. The buffer must hold at least this many bytes.
      Int32 count = MinimalSize + r.DataSize;

      m_buffer[count - 1] = CalculateCheckSum(m_buffer, count);
      return count;
    }

    public void WriteByte(Int32 offset, Byte data)
    {
      Int32 index = DataIndex + offset;
      m_buffer[index] = data;
    }

    /// <summary>
    /// The mask is combined with whatever the buffer already holds at that position, including
    /// bytes left over from a previous packet.
    /// </summary>
    public void WriteMaskOr(Int32 offset, Byte mask)
    {
      Int32 index = DataIndex + offset;
      Byte oldValue = m_buffer[index];
      m_buffer[index] = (Byte)(oldValue | mask);
    }

    public void WriteMaskAnd(Int32 offset, Byte mask)
    {
      Int32 index = DataIndex + offset;
      Byte oldValue = m_buffer[index];
      m_buffer[index] = (Byte)(oldValue & mask);
    }

    public void WriteUInt16(Int32 offset, UInt16 value)
    {
      // High byte first.
      m_buffer[DataIndex + offset] = Convert.ToByte(value >> 8);
      m_buffer[DataIndex + offset + 1] = Convert.ToByte(value & 0xFF);
    }

    public void WriteString(Int32 offset, Int32 count, String text)
    {
      // Text longer than count is cut to count characters; shorter text leaves the remaining bytes
      // untouched.
      Int32 realCount = Math.Min(text.Length, count);
      m_encoding.GetBytes(text, 0, realCount, m_buffer, DataIndex + offset);
    }

    public void WriteRawData(Byte[] rawData)
    {
      Array.Copy(rawData, 0, m_buffer, DataIndex, rawData.Length);
    }
  }
}
