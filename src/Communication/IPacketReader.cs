namespace DetectorControlPanel.Communication
{
  using System;

  /// <summary>
  /// Offsets are relative to the data area. Multi-byte values come high byte first.
  /// </summary>
  internal interface IPacketReader
  {
    /// <summary>
    /// Адрес мастера
    /// </summary>
    Byte MasterAddress
    {
      get;
    }

    /// <summary>
    /// Адрес устройства в ответе на команду запроса данных
    /// </summary>
    Byte DeviceAddress
    {
      get;
    }

    /// <summary>
    /// Подтверждение / сообщение об ошибке
    /// </summary>
    Byte CommandResponse
    {
      get;
    }

    /// <summary>
    /// Keeps its default value until UpdateTimeStamp is called.
    /// </summary>
    DateTimeOffset TimeStamp
    {
      get;
    }

    /// <summary>
    /// Размер данных ответа
    /// </summary>
    Int32 DataSize
    {
      get;
    }

    /// <summary>
    /// Чтение байта по смещению
    /// </summary>
    Byte ReadByte(Int32 offset);

    /// <summary>
    /// Чтение 16-битного числа
    /// </summary>
    UInt16 ReadUInt16(Int32 offset);

    /// <summary>
    /// Чтение строки
    /// </summary>
    String ReadString(Int32 offset, Int32 count);

    /// <summary>
    /// Чтение сырых данных из пакета
    /// </summary>
    Byte[] ReadRawData();
  }
}
