namespace DetectorControlPanel.Communication
{
  /// <summary>
  /// Состояние связи с детектором
  /// </summary>
  internal enum CommunicationStatus
  {
    /// <summary>
    /// There are no explicit values, so the declaration order gives 0, 1, 2.
    /// </summary>
    Disconnected,
    Connecting,
    Connected,
  }
}
