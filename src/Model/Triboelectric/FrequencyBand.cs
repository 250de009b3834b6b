namespace DetectorControlPanel.Model.Triboelectric
{
  /// <summary>
  /// Полоса частот датчика
  /// </summary>
  /// <remarks>
  /// Баланс - в трибоэлектике прибор может работать на 2-х и более датчиках с разными частотами,
  /// с одним датчиком или с двумя одинаковыми частотами работает только один полоса, с 2-мя разными - две
  /// </remarks>
  internal enum FrequencyBand
  {
    /// <summary>
    /// Implicit values. F1 is 0 and F2 is 1.
    /// </summary>
    F1,

    F2,
  }
}
