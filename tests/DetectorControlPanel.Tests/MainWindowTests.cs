using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Properties;
using DetectorControlPanel.Protocol;
using DetectorControlPanel.Settings;
using DetectorControlPanel.UI;
using DetectorControlPanel.UI.Microwave;
using DetectorControlPanel.UI.Triboelectric;
using Xunit;

namespace DetectorControlPanel.Tests
{
	public class MainWindowTests
	{
		/// <summary>
		/// The views whose titles, detectors and inputs the factory tests check one by one; the
		/// signal, scan, noise immunity test and event log views are checked by their place in the
		/// order only.
		/// </summary>
		private static readonly Type[] BaseViewTypes =
		{
			typeof(SensorCtrl), typeof(InputCtrl), typeof(AdvancedSettingsCtrl),
			typeof(DetectorParametersCtrl), typeof(InputSettingsCtrl),
		};

		/// <summary>
		/// A control panel made on a context that, unlike xunit's, does not wait for the
		/// operation Polling starts and never completes.
		/// </summary>
		private static ControlPanel NewControlPanel()
		{
			TestSupport.UseInlineContext();
			return new ControlPanel();
		}

		/// <summary>
		/// Loads the presets as MainForm does, parses a device-id reply into the control panel's
		/// detector id and returns the detector CreateDetector then makes.
		/// </summary>
		private static Detector CreateDetector(ControlPanel controlPanel, byte operatingType, byte modelCode)
		{
			// The preset files are looked up in a Presets folder next to the test assembly, so
			// they have to be copied to the build output.
			string presets = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Presets");
			controlPanel.PresetsCollection.Load(Path.Combine(presets, "MicrowaveDetectors.xml"));
			controlPanel.TriboFenceTypesPresets.Load(Path.Combine(presets, "FenceTypes.xml"));
			controlPanel.Initialize();
			Detector created = null;
			// The handler stays subscribed for both CreateDetector calls, so created is
			// overwritten by the second one; the callers' IsType checks rely on that.
			controlPanel.DetectorCreated += (s, e) => created = e.Detector;

			// The control panel's id is the one it hands to Polling; before any reply it makes a
			// generic detector sharing that id, which is how the reply is parsed into it here.
			controlPanel.CreateDetector(1, DeviceTypeId.Empty);
			DetectorId id = TestSupport.ParseDeviceId(created.DetectorId, 1, operatingType, modelCode);
			// The parsed device type carries the operating type and model code handed in, for
			// example 3 and 2 in the triboelectric test, and picks the detector class.
			controlPanel.CreateDetector(1, id.DeviceType.Value);
			return created;
		}

		private static IDetectorView[] BaseViews(System.Collections.Generic.IEnumerable<IDetectorView> views)
		{
			// Indexes into the result count only BaseViewTypes: the microwave pairs SensorCtrl,
			// AdvancedSettingsCtrl, EventLogCtrl give a two-item array, so views[1] is the
			// advanced settings.
			return views.Where(v => BaseViewTypes.Contains(v.GetType())).ToArray();
		}

		[Fact]
		public void MicrowaveReply_GivesSensorWithSettingsTabThenAdvancedSettings()
		{
			using (var controlPanel = NewControlPanel())
			{
				var detector = Assert.IsType<MicrowaveDetector>(CreateDetector(controlPanel, 2, 0x34));

				var pairs = DetectorViewFactory.CreateViews(controlPanel, detector);

				Assert.All(pairs, p => Assert.Equal(0, p.Item2));
				Assert.Equal(new[] { typeof(SensorCtrl), typeof(AdvancedSettingsCtrl), typeof(EventLogCtrl) }, pairs.Select(p => p.Item1.GetType()));
				var views = BaseViews(pairs.Select(p => p.Item1));
				var sensor = (SensorCtrl)views[0];
				Assert.Equal(detector.ModelInfo.ModelName, sensor.Title);
				Assert.Same(detector, sensor.Detector);
				// The settings tab comes first among the sensor's sub-views, followed by signal,
				// scan and the noise immunity test.
				Assert.Equal(
					new[] { typeof(DetectorParametersCtrl), typeof(UI.Microwave.SignalCtrl), typeof(UI.Microwave.ScanCtrl), typeof(NoiseImmunityTestCtrl) },
					sensor.Views.Select(v => v.GetType()));
				// Of the sensor's four sub-views only DetectorParametersCtrl is a base type, so
				// Single holds exactly when there is one settings tab.
				var settings = Assert.IsType<DetectorParametersCtrl>(Assert.Single(BaseViews(sensor.Views)));
				Assert.Equal(Resources.Settings, settings.Title);
				Assert.Same(detector, settings.Detector);
				var advanced = (AdvancedSettingsCtrl)views[1];
				Assert.Equal(Resources.AdditionalSettings, advanced.Title);
				Assert.Same(controlPanel, advanced.ControlPanel);
				Assert.Same(detector, advanced.Detector);
				Assert.IsType<MicrowaveDetectorInfoCtrl>(DetectorViewFactory.CreateInfoView(detector));
			}
		}

		[Fact]
		public void TriboelectricReply_GivesOneInputViewPerInputThenAdvancedSettings()
		{
			using (var controlPanel = NewControlPanel())
			{
				var detector = Assert.IsType<TriboelectricDetector>(CreateDetector(controlPanel, 3, 2));

				var pairs = DetectorViewFactory.CreateViews(controlPanel, detector);

				Assert.All(pairs, p => Assert.Equal(0, p.Item2));
				Assert.Equal(
					new[] { typeof(InputCtrl), typeof(InputCtrl), typeof(InputCtrl), typeof(InputCtrl), typeof(AdvancedSettingsCtrl), typeof(EventLogCtrl) },
					pairs.Select(p => p.Item1.GetType()));
				var views = BaseViews(pairs.Select(p => p.Item1));
				for (int i = 0; i < 4; i++)
				{
					var input = (InputCtrl)views[i];
					// Titles count from 1 while InputIndex counts from 0: the first input is
					// titled with Resources.Input and 1 but has index 0.
					Assert.Equal(string.Format("{0} {1}", Resources.Input, i + 1), input.Title);
					Assert.Equal(i, input.InputIndex);
					Assert.Same(detector, input.Detector);
					// Each input has one settings tab, then two signal and two scan views, in that
					// order.
					Assert.Equal(
						new[] { typeof(InputSettingsCtrl), typeof(UI.Triboelectric.SignalCtrl), typeof(UI.Triboelectric.SignalCtrl), typeof(UI.Triboelectric.ScanCtrl), typeof(UI.Triboelectric.ScanCtrl) },
						input.Views.Select(v => v.GetType()));
					var settings = Assert.IsType<InputSettingsCtrl>(Assert.Single(BaseViews(input.Views)));
					Assert.Equal(Resources.Settings, settings.Title);
					Assert.Equal(i, settings.InputIndex);
					Assert.Same(detector, settings.Detector);
				}

				// Index 4 follows the four inputs; EventLogCtrl, last in the pairs, is filtered
				// out.
				var advanced = (AdvancedSettingsCtrl)views[4];
				Assert.Same(controlPanel, advanced.ControlPanel);
				Assert.Same(detector, advanced.Detector);
				// Compares exact types, so a subclass of DetectorInfoCtrl would not pass here.
				Assert.Equal(typeof(DetectorInfoCtrl), DetectorViewFactory.CreateInfoView(detector).GetType());
			}
		}

		/// <summary>
		/// State replies as Polling parses them: application state in byte 2 (1 is alarm), hardware
		/// state in byte 4 (0x80 is a hardware failure).
		/// </summary>
		[Fact]
		public void StateReplies_WithAnAlarmAndAHardwareFailure_ReachTheSensorNode()
		{
			var detector = TestSupport.Microwave(new RecordingCommunication());
			var request = new DeviceStateRequest(detector);
			using (var tree = new NavigationTreeView())
			using (var sensor = new SensorCtrl { Detector = detector })
			{
				var node = new DetectorViewTreeNode(sensor);
				tree.Nodes.Add(node);
				sensor.InitializeModel();
				// The node's Tag is the view whose Status the test reads.
				var view = (IDetectorView)node.Tag;

				request.ParseResponse(TestSupport.Reply(1, 0x20, new byte[] { 0, 0, 0x01, 0, 0, 0, 0, 0, 0, 0 }));
				Assert.Equal("ALARM", view.Status);
				Assert.Equal("StatusAlarm", node.ImageKey);

				// Byte 2 is back to 0 here, so the hardware bit alone decides the status.
				request.ParseResponse(TestSupport.Reply(1, 0x20, new byte[] { 0, 0, 0, 0, 0x80, 0, 0, 0, 0, 0 }));
				Assert.Equal(Resources.HardwareFailure, view.Status);
				Assert.Equal("StatusWarning", node.ImageKey);
			}
		}

		/// <summary>
		/// Exposes the low-voltage marker of the info panel.
		/// </summary>
		private class InfoCtrl : DetectorInfoCtrl
		{
			public string VoltageError(Control voltageLabel)
			{
				// errorProvider1 is only reachable from a subclass.
				return errorProvider1.GetError(voltageLabel);
			}
		}

		[Fact]
		public void InfoPanel_ShowsTheModelsValuesAfterATimerTick()
		{
			var detector = TestSupport.Tribo(new RecordingCommunication());
			using (var info = new InfoCtrl { Detector = detector })
			{
				info.InitializeModel();
				detector.PowerSupply.Voltage.Set(12.34);
				detector.PowerSupply.LowVoltage.Set(true);
				detector.Location.Set("Gate 3");
				// 12.34 shows with one decimal, as 12.3 followed by the volt unit.
				string voltage = string.Format("{0:F1} {1}", 12.34, Resources.SI_Volt);
				Func<string[]> texts = () => info.Controls.Find("tableLayoutPanel1", false)[0].Controls.Cast<Control>().Select(c => c.Text).ToArray();
				// Setting the model's values alone does not change the panel; only the timer tick
				// below brings them in.
				Assert.DoesNotContain(voltage, texts());

				info.OnTimer();

				Assert.Subset(texts().ToHashSet(), new[]
				{
					detector.ModelInfo.ModelName, detector.DetectorId.SerialNumber.Value.ShortForm, "2.5", "1", voltage, "Gate 3",
				}.ToHashSet());
				Control voltageLabel = info.Controls.Find("lblPowerSupply", true)[0];
				// Low voltage marks the power-supply label with the warning text; the next tick
				// with LowVoltage false clears it to an empty string.
				Assert.Equal(Resources.LowPowerSupplyVoltage, info.VoltageError(voltageLabel));

				detector.PowerSupply.LowVoltage.Set(false);
				info.OnTimer();

				Assert.Equal(string.Empty, info.VoltageError(voltageLabel));
			}
		}

		/// <summary>
		/// The window is shown once the detector answers and before it stops, so its timer has to
		/// bring the timeouts that follow.
		/// </summary>
		[Fact]
		public void StatisticsWindow_ShowsThePollingsCountersAndFollowsThemOnItsTimer()
		{
			// The counters are static and keep counts from earlier tests, so only the growth past
			// these values is checked.
			long sent = CommunicationStatistics.SentPacketCount;
			long received = CommunicationStatistics.ReceivedPacketCount;
			TestSupport.UseInlineContext();
			using (var standIn = new DetectorStandIn("microwave"))
			using (var controlPanel = new ControlPanel())
			{
				var connected = new ManualResetEventSlim();
				BackgroundWorker worker = TestSupport.StartPolling(controlPanel, standIn.ProgramPort, connected);
				bool isConnected = connected.Wait(20000);
				using (var form = new CommunicationStatisticsForm())
				{
					form.Show();
					long timeouts = CommunicationStatistics.TimeoutCount;
					standIn.StopAnswering();
					// SpinWait does not pump messages; the polling worker raises the counters on
					// its own thread.
					bool isTimedOut = SpinWait.SpinUntil(() => CommunicationStatistics.TimeoutCount > timeouts, 5000);
					// Polling stops before the snapshot, so the counters no longer change while
					// the form catches up.
					TestSupport.StopPolling(worker);
					string[] counters = new[] { CommunicationStatistics.SentPacketCount, CommunicationStatistics.ReceivedPacketCount, CommunicationStatistics.TimeoutCount }
						.Select(count => count.ToString()).ToArray();
					Func<string[]> shown = () => new[] { "lblSent", "lblReceived", "lblTimeouts" }.Select(name => form.Controls.Find(name, true)[0].Text).ToArray();
					// Pumping lets the form's timer fire and copy the counters into the labels;
					// the final Assert.Equal reports it if 3 s were not enough.
					TestSupport.PumpUntil(() => shown().SequenceEqual(counters), 3000);

					Assert.True(isConnected, "no Connected report within 20 s");
					Assert.True(isTimedOut, "no timeout within 5 s after the detector stopped");
					Assert.True(CommunicationStatistics.SentPacketCount > sent && CommunicationStatistics.ReceivedPacketCount > received, "no exchange counted");
					Assert.Equal(counters, shown());
				}
			}
		}

		[Fact]
		public void SettingsGrid_OffersTheAvailableBaudRatesAndSettingsRefuseOthers()
		{
			using (var controlPanel = NewControlPanel())
			using (var form = new SettingsForm(controlPanel))
			{
				PropertyDescriptor baudRate = TypeDescriptor.GetProperties(form.CommunicationSettings)["BaudRate"];

				// The grid lists exactly the available baud rates, in the same order, and being
				// exclusive it accepts no typed-in value.
				Assert.Equal(controlPanel.AvailableBaudRates.BaudRates, baudRate.Converter.GetStandardValues().Cast<int>());
				Assert.True(baudRate.Converter.GetStandardValuesExclusive());
				form.CommunicationSettings.BaudRate = 9600;
				// 57601 is not among the available rates, so the setter throws and the earlier
				// 9600 stays.
				Assert.Throws<NotSupportedException>(() => form.CommunicationSettings.BaudRate = 57601);
				Assert.Equal(9600, form.CommunicationSettings.BaudRate);
			}
		}
	}
}
