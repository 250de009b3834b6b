using DetectorControlPanel.Model.Triboelectric;

namespace DetectorControlPanel.UI.Triboelectric
{
	/// <summary>
	/// Base of the views of one input of a triboelectric detector.
	/// </summary>
	internal class TriboelectricInputBaseCtrl : DetectorViewCtrl
	{
		/// <summary>
		/// Set before InitializeModel.
		/// </summary>
		public TriboelectricDetector Detector { get; set; }

		/// <summary>
		/// Zero-based index of the input in Detector.Inputs.
		/// </summary>
		public int InputIndex { get; set; }

		public Input Input
		{
			get { return Detector.Inputs[InputIndex]; }
		}
	}
}
