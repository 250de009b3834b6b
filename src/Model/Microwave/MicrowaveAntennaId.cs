namespace DetectorControlPanel.Model.Microwave
{
  internal enum MicrowaveAntennaId
  {    
    /// <summary>
    /// Неизвестно
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// Тип 0.08 м
    /// </summary>
    Type008,

    /// <summary>
    /// Тип 0.24 м
    /// </summary>
    Type024,

    /// <summary>
    /// Тип 1.00 м
    /// </summary>
    Type100,

    /// <summary>
    /// Тип 2.40 м
    /// </summary>
    Type240,

    /// <summary>
    /// Тип 2.40 м v2
    /// </summary>
    Type240v2,
  }
}
