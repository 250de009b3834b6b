namespace DetectorControlPanel.UI.Triboelectric
{
    /// <summary>
    /// Shows a fence hardness as its number.
    /// </summary>
    class FenceHardnessFormatter : IValueFormatter
    {
        public string Format(int v)
        {
            return v.ToString();
        }
    }
}
