// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.UI.Triboelectric { using DetectorControlPanel.UI; class CopyInputSettingsForm : DetectorBaseForm { public void Init(int i, DetectorControlPanel.Model.Triboelectric.TriboelectricDetector d) {} } }
