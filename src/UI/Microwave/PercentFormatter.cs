using System;

namespace DetectorControlPanel.UI.Microwave
{
    /// <summary>
    /// Shows a value as a percentage: 20 gives "20 %".
    /// </summary>
    class PercentFormatter : IValueFormatter
    {
        public string Format(int v)
        {
            return String.Format("{0} %", v);
        }
    }
}
