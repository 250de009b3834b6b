/*
 * Wraps a detector bus address as an int. The public constructor accepts 1 to 250 or the broadcast
 * value 253, and equality, hashing and ToString all work on that one number.
 */
using System;

namespace DetectorControlPanel.Protocol
{
  /// <summary>
  ///   Detector Address.
  /// </summary>
  internal struct DetectorAddress : IEquatable<DetectorAddress>
  {
    public const int MinValue = 1;

    public const int MaxValue = 250;

    public const int Broadcast = 253;

    /// <summary>
    /// Empty is the default struct, holding address 0, which the public constructor would reject.
    /// </summary>
    public static readonly DetectorAddress Empty = default(DetectorAddress);

    /// <summary>
    /// Any is built through the private constructor with the range check turned off, and holds 253.
    /// </summary>
    public static readonly DetectorAddress Any = new DetectorAddress(Broadcast, false);

    public DetectorAddress(int address)
      : this(address, true)
    {
    }

    public int AsInt32 => m_address;

    /// <summary>
    /// Every value the public constructor accepts fits in a byte; unchecked keeps the cast from
    /// throwing in a checked context.
    /// </summary>
    public byte AsByte => unchecked((byte) m_address);

    private DetectorAddress(int address, bool checkRange)
    {
      if (checkRange)
      {
        // For example, 0 and 251 throw, 253 passes the inner test, and 250 passes the outer one.
        if (address < MinValue || address > MaxValue)
        {
          if (address != Broadcast)
            throw new ArgumentOutOfRangeException("address");
        }
      }

      m_address = address;
    }

    // Equality api
    public static bool operator ==(DetectorAddress a, DetectorAddress b)
    {
      return a.m_address == b.m_address;
    }

    public static bool operator !=(DetectorAddress a, DetectorAddress b)
    {
      return !(a == b);
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) 
        return false;
      return obj is DetectorAddress && Equals((DetectorAddress) obj);
    }

    public override int GetHashCode()
    {
      return m_address;
    }

    // Converter
    public override string ToString()
    {
      // The broadcast address prints with a label, as "Jack (253)"; every other address prints as
      // the bare number.
      if (m_address == Broadcast)
        return $"Jack ({m_address})";

      return $"{m_address}";
    }

    public bool Equals(DetectorAddress other)
    {
      return m_address == other.m_address;
    }

    private readonly int m_address;
  }
}
