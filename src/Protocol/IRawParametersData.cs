namespace DetectorControlPanel.Protocol
{
  using System;

  internal interface IRawParametersData
  {
    /// <summary>
    /// Возвращает данные в сыром виде
    /// </summary>
    Byte[] RawData
    {
      get;
    }

    /// <summary>
    /// The address is written into the raw data, either separately or together with new data.
    /// </summary>
    void SetAddressInRawData(Byte address);

    void SetRawData(Byte address, Byte[] data);
  }
}
