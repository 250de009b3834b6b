// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.UI.Microwave { using DetectorControlPanel.UI; class OvercomingSpeedFormatter : IValueFormatter { public OvercomingSpeedFormatter(double[] v, bool m) {} public string Format(int v) => null; } }
