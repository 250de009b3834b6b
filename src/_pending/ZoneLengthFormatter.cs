// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.UI.Microwave { using DetectorControlPanel.UI; class ZoneLengthFormatter : IValueFormatter { public string Format(int v) => null; } }
