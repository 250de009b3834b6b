namespace DetectorControlPanel.UI
{
  /// <summary>
  /// Интерфейс формы, которая поддерживает тот или иной вид способа установки
  /// </summary>
  internal interface ISupportedSetupMethod
  {
    /// <summary>
    /// Поддерживает ли форма заданный способ установки?
    /// </summary>
    bool IsSetupMethodSupported(int setupMethod);
  }

  /// <summary>
  /// Форматер значений, отображаемых в tooltip'е
  /// </summary>
  internal interface IValueFormatter
  {
    /// <summary>
    /// Конвертирует целочисленное значение в строку
    /// </summary>
    string Format(int v);
  }
}
