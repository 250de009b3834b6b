// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.UI { using DetectorControlPanel.UI; class NavigationTreeView : System.Windows.Forms.TreeView {} }
