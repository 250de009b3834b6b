// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.UI.Microwave { using DetectorControlPanel.UI; class RelayContactForm : DetectorBaseForm { public RelayContactForm(DetectorControlPanel.Model.Detector d) {} public void SetValues(DetectorControlPanel.Model.Relays.RelayContactSettings s) {} } }
