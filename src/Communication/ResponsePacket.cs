/*
 * Reads a received packet from a caller-supplied buffer laid out as start byte, master address,
 * device address, command response, data size, data and checksum, so its length is 6 + data size.
 * ValidateResponse checks the framing after a receive. The IPacketReader methods then read data by
 * offset, each through OffsetToIndex. The time stamp is set only by UpdateTimeStamp.
 */
namespace DetectorControlPanel.Communication
{
  using System;
  using System.Text;

  internal class ResponsePacket : Packet, IPacketReader
  {
    public const Int32 MinimalSize = 6;

    public const Int32 DataSizeIndex = 4;
    private const Int32 DataIndex = 5;

    private readonly Byte[] m_buffer;
    private readonly Encoding m_encoding;

    private DateTimeOffset m_timeStamp;

    public ResponsePacket(Byte[] buffer, Encoding encoding)
    {
      m_encoding = encoding;
      m_buffer = buffer;
    }

    public Byte MasterAddress
    {
      get
      {
        return m_buffer[1];
      }
    }

    public Byte DeviceAddress
    {
      get
      {
        return m_buffer[2];
      }
    }

    public Byte CommandResponse
    {
      get
      {
        return m_buffer[3];
      }
    }

    public DateTimeOffset TimeStamp
    {
      get
      {
        return m_timeStamp;
      }
    }

    public Int32 DataSize
    {
      get
      {
        // Read straight from the buffer, so it reflects whatever bytes were last received there.
        return m_buffer[DataSizeIndex];
      }
    }

    public Byte ReadByte(Int32 offset)
    {
      return m_buffer[OffsetToIndex(offset)];
    }

    public UInt16 ReadUInt16(Int32 offset)
    {
      Int32 index = OffsetToIndex(offset);
      // Big-endian: bytes 0x01 and 0x2C give 300.
      Byte hi = m_buffer[index]; 

      // The second byte is range-checked too, so an offset at the last data byte throws.
      index = OffsetToIndex(offset + 1);
      Byte lo = m_buffer[index];
      return Convert.ToUInt16(((hi << 8) | lo) & 0xFFFF);
    }

    public String ReadString(Int32 offset, Int32 count)
    {
      String result = m_encoding.GetString(m_buffer, OffsetToIndex(offset), count);
      if(result == null)
      {
        return String.Empty;
      }

      // Removes NUL padding first and whitespace second, so spaces before the NULs go too.
      result = result.Trim('\0');
      result = result.Trim();
      return result;
    }

    public Byte[] ReadRawData()
    {
      // With no data, OffsetToIndex throws instead of this returning an empty array.
      Byte[] result = new Byte[DataSize];
      Array.Copy(m_buffer, OffsetToIndex(0), result, 0, DataSize);
      return result;
    }

    public void ValidateResponse(Int32 packetLength)
    {
      // The checks run in order: length bounds, start byte, checksum, then that the length matches
      // the declared data size. The first failure throws.
      if(packetLength < MinimalSize)
      {
        throw new InvalidPacketException("Too few bytes");
      }

      if(packetLength > m_buffer.Length)
      {
        throw new InvalidPacketException("Too many bytes");
      }

      if(m_buffer[0] != StartByte)
      {
        throw new InvalidPacketException("Missing start byte");
      }

      //проверяем контрольную сумму
      Byte checkSum = CalculateCheckSum(m_buffer, packetLength);
      if(m_buffer[packetLength - 1] != checkSum)
      {
        // Only checksum failures are counted in the statistics.
        CommunicationStatistics.OnCheckSumError();
        throw new InvalidPacketException("Check sum is not valid");
      }

      Byte dataSize = m_buffer[DataSizeIndex];
      if(packetLength != ResponsePacket.MinimalSize + dataSize )
      {
        throw new InvalidPacketException("Invalid data length");
      }
    }

    private Int32 OffsetToIndex(Int32 offset)
    {
      // A zero size byte makes every read fail, whatever the offset.
      if(DataSize <= 0)
      {
        throw new InvalidOperationException("No data to read");
      }

      if(offset < 0)
      {
        String message = String.Format("Parameter '{0}' must be greater or equal to 0", "offset");
        throw new ArgumentOutOfRangeException("offset", message);
      }

      if(offset >= DataSize)
      {
        String message = String.Format("Parameter '{0}' must be less than {1}", "offset", DataSize);
        throw new ArgumentOutOfRangeException("offset", message);
      }

      // Offset 0 maps to buffer index 5.
      return ResponsePacket.DataIndex + offset;
    }

    public void UpdateTimeStamp()
    {
      // Local time with its UTC offset.
      m_timeStamp = DateTimeOffset.Now;
    }
  }
}
