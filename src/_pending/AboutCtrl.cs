// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.UI { using DetectorControlPanel.UI; class AboutCtrl : System.Windows.Forms.UserControl {} }
