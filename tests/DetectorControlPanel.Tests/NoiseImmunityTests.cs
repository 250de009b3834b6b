using System.Linq;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.Model.Microwave.Presets;
using DetectorControlPanel.Protocol;
using DetectorControlPanel.UI.Microwave;
using Xunit;

namespace DetectorControlPanel.Tests
{
	public class NoiseImmunityTests
	{
		private static T Find<T>(Control view, string name) where T : Control
		{
			return (T)view.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// A run ended before the minimal duration, by Reset or by leaving the tab.
		/// </summary>
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void RunEndedEarly_ShowsTheDeviationsEndsCalibrationAndLeavesNoResults(bool pressReset)
		{
			var comm = new RecordingCommunication();
			var detector = TestSupport.Microwave(comm);
			using (var form = new Form())
			{
				var view = new NoiseImmunityTestCtrl { Detector = detector };
				form.Controls.Add(view);
				form.Show();
				view.InitializeModel();
				view.Activate();

				Find<Button>(view, "btnTest").PerformClick();
				// Level 80 on an average of 50 is +60 %, level 40 is -20 %.
				detector.SignalLevel.Signal.Set(new SignalDetails(80, 50, 0));
				detector.SignalLevel.Signal.Set(new SignalDetails(40, 50, 0));
				view.OnTimer();

				Assert.EndsWith(" -20 %", Find<Label>(view, "lblSignalMin").Text);
				Assert.EndsWith(" 60 %", Find<Label>(view, "lblSignalMax").Text);
				Assert.False(Find<Button>(view, "btnNext").Enabled);

				if (pressReset)
				{
					Find<Button>(view, "btnReset").PerformClick();
				}
				else
				{
					view.Deactivate();
				}

				Assert.Equal(new byte[] { 1, 0 },
					comm.Commands.OfType<SetDeviceModeRequest>().Select(r => TestSupport.RequestBytes(r)[4]));
				Assert.Equal(string.Empty, Find<Label>(view, "lblResults").Text);
				Assert.True(Find<Button>(view, "btnTest").Enabled);
			}
		}

		[Fact]
		public void Stop_BeforeTheMinimalDuration_GivesNoResults()
		{
			var test = new NoiseImmunityTest();
			test.SetFactors(new ThresholdLimitFactors(1.5, 1.5, 1.5));
			test.Start(SetupMethod.Auto);
			test.AddSample(-90);

			test.Stop(1, 1, 1);

			Assert.Null(test.Results);
			Assert.False(test.IsRunning);
		}
	}
}
