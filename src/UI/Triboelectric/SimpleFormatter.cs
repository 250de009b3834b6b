using System.Globalization;

namespace DetectorControlPanel.UI.Triboelectric
{
    /// <summary>
    /// Shows the number as it is, in the invariant culture.
    /// </summary>
    class SimpleFormatter : IValueFormatter
    {
        public string Format(int v)
        {
            return v.ToString(CultureInfo.InvariantCulture);
        }
    }
}
