namespace DetectorControlPanel.UI.Microwave
{
    /// <summary>
    /// Shows an alarm duration in seconds, for example "5 s".
    /// </summary>
    class AlarmDurationFormatter : IValueFormatter
    {
        public string Format(int v)
        {
            return UiUtilities.TimeInSecondsToString(v);
        }
    }
}
