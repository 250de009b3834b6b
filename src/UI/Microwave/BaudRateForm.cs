using System;
using System.Linq;
using DetectorControlPanel.Model;
using DetectorControlPanel.Properties;
using DetectorControlPanel.Protocol;

namespace DetectorControlPanel.UI.Microwave
{
	/// <summary>
	/// Chooses one of the panel's baud rates by its index 1 to 8, each shown as "57600 bauds"; OK
	/// sends the index as the BaudRate parameter.
	/// </summary>
	internal class BaudRateForm : ParameterListForm, IValueFormatter
	{
		private readonly AvailableBaudRates m_baudRates;

		public BaudRateForm(ControlPanel panel, Detector detector)
			: base(detector, DetectorParameterId.BaudRate)
		{
			m_baudRates = panel.AvailableBaudRates;

			Text = Resources.BaudRateTitle;
			int[] indexes = Enumerable.Range(1, m_baudRates.BaudRates.Length).ToArray();
			SetValues(detector.BaseParameters.BaudRateIndex.Value, indexes, this);
		}

		string IValueFormatter.Format(int v)
		{
			return String.Format("{0} {1}", m_baudRates[v], Resources.bauds);
		}
	}
}
