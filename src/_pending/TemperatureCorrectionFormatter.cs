// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.UI.Triboelectric { using DetectorControlPanel.UI; class TemperatureCorrectionFormatter : IValueFormatter { public string Format(int v) => null; } }
