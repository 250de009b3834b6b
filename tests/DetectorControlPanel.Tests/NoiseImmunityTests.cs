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

		/// <summary>
		/// Two runs side by side, so the 15 s minimum is waited once: the same samples pass the
		/// detector whose thresholds cover the limits and fail the one whose HL is too small.
		/// </summary>
		[Fact]
		public void RunPastTheMinimalDuration_ShowsTheResultsForTheDetectorsThresholds()
		{
			var goodComm = new RecordingCommunication();
			var badComm = new RecordingCommunication();
			var good = TestSupport.Microwave(goodComm);
			var bad = TestSupport.Microwave(badComm);
			foreach (var detector in new[] { good, bad })
			{
				detector.Parameters.ThresholdPL.Set(80);
				detector.Parameters.ThresholdLL.Set(30);
			}

			good.Parameters.ThresholdHL.Set(40);
			bad.Parameters.ThresholdHL.Set(25);

			using (var form = new Form())
			{
				var goodView = new NoiseImmunityTestCtrl { Detector = good };
				var badView = new NoiseImmunityTestCtrl { Detector = bad };
				form.Controls.Add(goodView);
				form.Controls.Add(badView);
				form.Show();
				foreach (var view in new[] { goodView, badView })
				{
					view.InitializeModel();
					view.Activate();
					Find<Button>(view, "btnTest").PerformClick();
				}

				// +60 % and -20 %; the Type10 factors 1.2, 1.2 and 1.5 give the limits 72, -24 and -30.
				foreach (var detector in new[] { good, bad })
				{
					detector.SignalLevel.Signal.Set(new SignalDetails(80, 50, 0));
					detector.SignalLevel.Signal.Set(new SignalDetails(40, 50, 0));
				}

				System.Threading.Thread.Sleep(15200);
				foreach (var view in new[] { goodView, badView })
				{
					view.OnTimer();
					Find<Button>(view, "btnNext").PerformClick();
				}

				Assert.Equal(Properties.Resources.NoiseImmunityIsGood, Find<Label>(goodView, "lblResults").Text);
				Assert.Equal(Properties.Resources.NoiseImmunityIsBad + System.Environment.NewLine + Properties.Resources.Limit + " HL: -30",
					Find<Label>(badView, "lblResults").Text);
				foreach (var comm in new[] { goodComm, badComm })
				{
					Assert.Equal(new byte[] { 1, 0 },
						comm.Commands.OfType<SetDeviceModeRequest>().Select(r => TestSupport.RequestBytes(r)[4]));
				}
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
