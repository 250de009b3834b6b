using System;
using System.Windows.Forms;
using DetectorControlPanel.Model;

namespace DetectorControlPanel.UI
{
	/// <summary>
	/// Navigation tree node of one detector view. Its Tag is the view; its image follows the view's
	/// ImageKey and the tree redraws it whenever the view's status changes.
	/// </summary>
	internal class DetectorViewTreeNode : TreeNode
	{
		public DetectorViewTreeNode(IDetectorView view)
		{
			Tag = view;
			ImageKey = view.ImageKey;
			SelectedImageKey = view.ImageKey;
			view.StatusChanged += OnViewStatusChanged;
		}

		private void OnViewStatusChanged(object sender, EventArgs e)
		{
			IDetectorView view = (IDetectorView)Tag;
			ImageKey = view.ImageKey;
			SelectedImageKey = view.ImageKey;
			TreeView?.Invalidate();
		}
	}
}
