// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.UI { using DetectorControlPanel.UI; class DetectorLocationForm : DetectorBaseForm { public DetectorLocationForm(DetectorControlPanel.Model.Detector d, int i) {} } }
