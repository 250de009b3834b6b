// Placeholder until the real class is written; delete this file then.
namespace DetectorControlPanel.Settings { using DetectorControlPanel.UI; class SettingsForm : System.Windows.Forms.Form { public SettingsForm(DetectorControlPanel.Model.ControlPanel p) {} public CommunicationSettings CommunicationSettings { get; } } }
