// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.UI { using DetectorControlPanel.UI; class ErrorForm : System.Windows.Forms.Form { public void Initialize(string m, System.Exception e) {} } }
