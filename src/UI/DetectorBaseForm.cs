using System.Windows.Forms;

namespace DetectorControlPanel.UI
{
	/// <summary>
	/// Base of the detector's dialogs; MainForm closes every open one when the link drops.
	/// </summary>
	internal class DetectorBaseForm : Form
	{
		public DetectorBaseForm()
		{
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
		}
	}
}
