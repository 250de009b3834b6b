using DetectorControlPanel.Model;
using DetectorControlPanel.Properties;
using DetectorControlPanel.Protocol;
using DetectorControlPanel.UI.Triboelectric;

namespace DetectorControlPanel.UI.Microwave
{
	/// <summary>
	/// Chooses the network address; OK sends it as LogicalAddress, and the detector is addressed
	/// by it once the request is confirmed.
	/// </summary>
	internal class DetectorAddressForm : ParameterForm
	{
		public DetectorAddressForm(Detector detector)
			: base(detector, DetectorParameterId.LogicalAddress, null)
		{
			Text = Resources.NetworkAddressTitle;
			SetValues(detector.DetectorAddress.Value, DetectorAddress.MinValue, DetectorAddress.MaxValue, new SimpleFormatter());
		}
	}
}
