// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.UI.Microwave { using DetectorControlPanel.UI; class BaudRateForm : DetectorBaseForm { public BaudRateForm(DetectorControlPanel.Model.ControlPanel p, DetectorControlPanel.Model.Detector d) {} } }
