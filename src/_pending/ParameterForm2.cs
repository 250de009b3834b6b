// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.UI { using DetectorControlPanel.UI; class ParameterForm2 : DetectorBaseForm { public ParameterForm2(DetectorControlPanel.Model.Detector d, DetectorControlPanel.Model.DetectorParameterId id) {} public int InputIndex {get;set;} public void SetValues(int v, int[] vs, IValueFormatter f) {} } }
