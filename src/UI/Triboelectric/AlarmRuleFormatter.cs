using DetectorControlPanel.Properties;

namespace DetectorControlPanel.UI.Triboelectric
{
    /// <summary>
    /// 0 is the OR rule and any other value the AND rule, so both the masked flag (0 or 4) and
    /// the dialog's choice (0 or 1) format the same way.
    /// </summary>
    class AlarmRuleFormatter : IValueFormatter
    {
        public string Format(int v)
        {
            return v == 0 ? Resources.OR : Resources.AND;
        }
    }
}
