using DetectorControlPanel.Properties;

namespace DetectorControlPanel.UI.Triboelectric
{
    /// <summary>
    /// 0 shows as OFF and any other value as ON, so the masked flag (0 or 8) and the dialog's
    /// choice (0 or 1) format the same way.
    /// </summary>
    class TemperatureCorrectionFormatter : IValueFormatter
    {
        public string Format(int v)
        {
            return v == 0 ? Resources.OFF : Resources.ON;
        }
    }
}
