using DetectorControlPanel.Model.Microwave;

namespace DetectorControlPanel.UI.Microwave
{
	/// <summary>
	/// Base of the views of a microwave detector.
	/// </summary>
	internal class MicrowaveDetectorBaseCtrl : DetectorViewCtrl
	{
		/// <summary>
		/// Set before InitializeModel.
		/// </summary>
		public MicrowaveDetector Detector { get; set; }
	}
}
