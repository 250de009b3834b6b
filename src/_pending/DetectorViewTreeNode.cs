// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.UI { using DetectorControlPanel.UI; class DetectorViewTreeNode : System.Windows.Forms.TreeNode { public DetectorViewTreeNode(DetectorControlPanel.Model.IDetectorView v) {} } }
