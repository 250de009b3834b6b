/*
 * Adapts SetupMethod.ToString to IValueFormatter so that a setup-method id can be shown as text.
 */
using DetectorControlPanel.UI;
namespace DetectorControlPanel.Model.Triboelectric
{
	internal class SetupMethodFormatter : IValueFormatter
	{
		public string Format(int v)
		{
			return SetupMethod.ToString(v);
		}
	}
}
