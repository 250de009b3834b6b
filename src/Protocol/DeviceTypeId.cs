/*
 * Packs an operating type id and a model code into one int, with the operating type in bits 16 and
 * up and the model code in the low 16 bits, so equality and hashing compare a single number.
 */
using System;

namespace DetectorControlPanel.Protocol
{
  /// <summary>
  /// Combination of detector version&model code.
  /// </summary>
  internal struct DeviceTypeId : IEquatable<DeviceTypeId>
  {
    public static readonly DeviceTypeId Empty = new DeviceTypeId();

    public DeviceTypeId(byte operatingTypeId, byte typeId)
    {
      m_typeId = typeId;
      int operatingTypeIdAligned = operatingTypeId;
      // Operating type 2 with type 5 gives 0x00020005; OperatingTypeId then reads 2 and ModelCode
      // reads 5.
      operatingTypeIdAligned <<= 16;
      m_typeId |= operatingTypeIdAligned;
    }

    public int OperatingTypeId => (m_typeId >> 16) & 0xffff;

    public int ModelCode => m_typeId & 0xffff;

    public bool Equals(DeviceTypeId other)
    {
      return m_typeId == other.m_typeId;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) 
        return false;
      return obj is DeviceTypeId && Equals((DeviceTypeId) obj);
    }

    public override int GetHashCode()
    {
      return m_typeId;
    }

    private readonly int m_typeId;
  }
}
