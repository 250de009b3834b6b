using System;
using DetectorControlPanel.Properties;

namespace DetectorControlPanel.UI.Microwave
{
    /// <summary>
    /// Shows a speed index as the speed it stands for, in metres per second. The minimal speeds
    /// (0.1 to 0.4) keep one decimal, the maximal ones (2 to 8) none. An index outside the values
    /// shows as not available.
    /// </summary>
    class OvercomingSpeedFormatter : IValueFormatter
    {
        readonly double[] m_values;
        readonly bool m_isMinimal;

        public OvercomingSpeedFormatter(double[] values, bool isMinimal)
        {
            m_values = values;
            m_isMinimal = isMinimal;
        }

        public string Format(int v)
        {
            if (v < 0 || v >= m_values.Length)
            {
                return Resources.NA;
            }

            return String.Format("{0} {1}", m_values[v].ToString(m_isMinimal ? "F1" : "F0"), Resources.MeterPerSecond);
        }
    }
}
