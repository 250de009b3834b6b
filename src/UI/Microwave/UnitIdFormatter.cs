using DetectorControlPanel.Model.Microwave;

namespace DetectorControlPanel.UI.Microwave
{
    /// <summary>
    /// Shows a unit id by its name, for example 5 as "1B".
    /// </summary>
    class UnitIdFormatter : IValueFormatter
    {
        public string Format(int v)
        {
            return UnitId.GetDescription(v);
        }
    }
}
