/*
 * Asks a device for its identity with an empty payload and accepts only a 48-byte reply. It copies
 * the version, serial number and device type from the reply's first eight bytes into the shared
 * DetectorId values.
 */
namespace DetectorControlPanel.Communication
{
  using System;

  using DetectorControlPanel.Model;
  using DetectorControlPanel.Protocol;

  /// <summary>
  /// Запрос идентификатора прибора, номера версии и серийного номера
  /// </summary>
  internal class DeviceIdRequest : Request
  {
    private readonly DetectorId m_detectorId;
    /// <summary>
    /// Address the request is sent to; it stays 0 until SetAddress is called.
    /// </summary>
    private Byte m_address;
    private Byte m_responseAddress;

    public DeviceIdRequest(DetectorId detectorId) 
      : base(CommandID.GetDeviceId, CommandResponseID.DeviceId)
    {
      m_detectorId = detectorId;
    }

    public override Byte DeviceAddress
    {
      get { return m_address; }
    }

    public Byte ResponseAddress
    {
      get { return m_responseAddress; }
    }

    public override Byte DataSize
    {
      get { return 0; }
    }

    public void SetAddress(Byte address)
    {
      m_address = address;
    }

    protected override Boolean IsValidResponseDataSize(Int32 readerDataSize)
    {
      return 48 == readerDataSize;
    }

    protected override void ParseResponseData(IPacketReader reader)
    {
      Byte majorVersion = reader.ReadByte(0);
      Int32 minorVersion = reader.ReadByte(1);
      Version version = new Version(majorVersion, minorVersion);
      // The serial number comes from bytes 2 and 3 plus a 16-bit value in bytes 4 and 5.
      SerialNumber serialNumber = new SerialNumber(
        reader.ReadByte(2), reader.ReadByte(3), reader.ReadUInt16(4));
      DeviceTypeId deviceType =
        new DeviceTypeId(reader.ReadByte(6), reader.ReadByte(7));

      // Address the device answered from, which can differ from the one the request was sent to.
      m_responseAddress = reader.DeviceAddress;

      m_detectorId.DeviceType.Set(deviceType);
      m_detectorId.SerialNumber.Set(serialNumber);
      m_detectorId.SoftwareVersion.Set(version);
    }
  }
}
