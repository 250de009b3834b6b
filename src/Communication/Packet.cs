/*
 * Base for request and response packets: both start with byte 0xB5 and end with a one-byte
 * checksum computed here.
 */
namespace DetectorControlPanel.Communication
{
  using System;

  internal abstract class Packet
  {
    protected const Byte StartByte = 0xB5;

    protected static Byte CalculateCheckSum(Byte[] packet, Int32 packetLength)
    {
      UInt32 sum = 0;

      if(null == packet)
      {
        throw new ArgumentNullException("packet");
      }

      if(packetLength < 3)
      {
        throw new ArgumentException("packet");
      }

      //контрольная сумма вычисляется начиная со второго байта, 
      //первый всегда 0xB5
      for(Int32 i = 1; i < (packetLength - 1); i++)
      {
        sum += packet[i];
      }

      // Only the low eight bits are kept, so the sum wraps modulo 256.
      return (Byte)(sum & 0xFF);
    }
  }
}
