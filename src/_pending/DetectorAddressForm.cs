// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.UI.Microwave { using DetectorControlPanel.UI; class DetectorAddressForm : DetectorBaseForm { public DetectorAddressForm(DetectorControlPanel.Model.Detector d) {} } }
