// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.UI.Trend { using DetectorControlPanel.UI; class TrendCtrl : System.Windows.Forms.Control { public void AddSamples(System.DateTimeOffset t, double[] s) {} public void SetLevel(string n, double v, System.Drawing.Color c) {} public void Clear() {} } }
