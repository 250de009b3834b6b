using System;
using DetectorControlPanel.Properties;

namespace DetectorControlPanel.UI.Microwave
{
    /// <summary>
    /// Zone lengths are counted in tens of metres, so 3 is shown as "30 m".
    /// </summary>
    class ZoneLengthFormatter : IValueFormatter
    {
        public string Format(int v)
        {
            return String.Format("{0} {1}", v * 10, Resources.SI_meter);
        }
    }
}
