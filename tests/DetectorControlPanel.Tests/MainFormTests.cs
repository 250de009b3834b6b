using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DetectorControlPanel.UI;
using Xunit;

namespace DetectorControlPanel.Tests
{
	public class MainFormTests
	{
		/// <summary>
		/// Shows MainForm as the program starts it, with the port and baud rate saved in the
		/// settings, runs the test on it and closes it. Posts reach the form's thread as under
		/// Application.Run. The settings are put back afterwards and the save on closing is
		/// cancelled, so the user settings file stays as it was.
		/// </summary>
		private static void WithMainForm(string portName, int baudRate, Action<MainForm> test)
		{
			Properties.Settings settings = Properties.Settings.Default;
			string savedPortName = settings.PortName;
			int savedBaudRate = settings.BaudRate;
			SettingsSavingEventHandler cancelSaving = (sender, e) => e.Cancel = true;
			settings.SettingsSaving += cancelSaving;
			settings.PortName = portName;
			settings.BaudRate = baudRate;
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			try
			{
				using (var form = new MainForm())
				{
					form.Show();
					test(form);
					form.Close();
				}
			}
			finally
			{
				settings.PortName = savedPortName;
				settings.BaudRate = savedBaudRate;
				settings.SettingsSaving -= cancelSaving;
			}
		}

		private static Control[] RightPane(MainForm form)
		{
			return ((SplitContainer)form.Controls.Find("splitContainer1", true)[0]).Panel2.Controls.Cast<Control>().ToArray();
		}

		[Fact]
		public void Start_WithNoDetectorAnswering_ShowsTheAboutPanelAndTheSavedPortAndBaudRate()
		{
			string portName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			WithMainForm(portName, 19200, form =>
			{
				ToolStripItemCollection status = ((StatusStrip)form.Controls.Find("statusStrip", true)[0]).Items;
				// The polling's first report: the port does not open.
				Assert.True(TestSupport.PumpUntil(() => status["toolStripStatusLabel1"].Text != string.Empty, 5000), "no report from the polling within 5 s");

				Assert.IsType<AboutCtrl>(Assert.Single(RightPane(form)));
				Assert.Equal(portName, status["tsSerialPort"].Text);
				Assert.Equal("19200", status["tsBaudRate"].Text);
			});
		}

		[Fact]
		public void LosingTheDetector_RemovesItsViewsAndShowsTheAboutPanelAgain()
		{
			using (var standIn = new DetectorStandIn("microwave"))
			{
				WithMainForm(standIn.ProgramPort, 57600, form =>
				{
					var tree = (TreeView)form.Controls.Find("navigationTreeView1", true)[0];
					Assert.True(TestSupport.PumpUntil(() => tree.Nodes.Count > 0, 20000), "no detector views within 20 s");
					Assert.IsNotType<AboutCtrl>(Assert.Single(RightPane(form)));

					standIn.StopAnswering();

					Assert.True(TestSupport.PumpUntil(() => tree.Nodes.Count == 0, 10000), "the views stay 10 s after the detector stopped");
					Assert.IsType<AboutCtrl>(Assert.Single(RightPane(form)));
				});
			}
		}

		/// <summary>
		/// The dialog is modal inside the form's load; its message loop goes idle once it is shown.
		/// </summary>
		[Fact]
		public void SavedBaudRateOutsideTheAvailableOnes_ShowsTheMessageAndTheExceptionInTheErrorDialog()
		{
			string[] shown = null;
			EventHandler readAndClose = (sender, e) =>
			{
				ErrorForm errorForm = Application.OpenForms.OfType<ErrorForm>().SingleOrDefault();
				if (errorForm != null && shown == null)
				{
					shown = new[] { "lblMessage", "lblErrorMessage", "txtDetails" }.Select(name => errorForm.Controls.Find(name, true)[0].Text).ToArray();
					errorForm.Close();
				}
			};
			Application.Idle += readAndClose;
			try
			{
				WithMainForm("COM1", 57601, form => { });
			}
			finally
			{
				Application.Idle -= readAndClose;
			}

			Assert.Equal("There was an error while communicating with detector", shown[0]);
			Assert.Equal("Baud rate is not supported", shown[1]);
			Assert.StartsWith("System.NotSupportedException: Baud rate is not supported", shown[2]);
			Assert.Contains("CommunicationSettings.set_BaudRate", shown[2]);
		}
	}
}
