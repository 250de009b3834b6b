/*
 * Builds the navigation views for a detector by its concrete type. A microwave detector yields one
 * sensor view holding settings, signal, scan and noise-immunity subviews. A triboelectric detector
 * yields one input view per input, each holding settings plus signal and scan views for bands F1
 * and F2. Both then get advanced-settings and event-log views; any other type gets an empty list.
 * Every pair built here has level 0, because the subviews live inside their parent control through
 * AddView.
 */
using System;
using System.Collections.Generic;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Properties;
using DetectorControlPanel.UI.Microwave;
using DetectorControlPanel.UI.Triboelectric;

namespace DetectorControlPanel.UI
{
	/// <summary>
	/// Builds the views of a detector for the navigation tree. Each pair holds a view and its
	/// level: 0 makes a top-level node, above 0 a child of the last top-level node.
	/// </summary>
	internal static class DetectorViewFactory
	{
		public static List<Tuple<IDetectorView, int>> CreateViews(ControlPanel controlPanel, Detector detector)
		{
			var views = new List<Tuple<IDetectorView, int>>();

			if (detector is MicrowaveDetector microwaveDetector)
			{
				var sensorCtrl = new SensorCtrl();
				sensorCtrl.Title = microwaveDetector.ModelInfo.ModelName;
				sensorCtrl.Detector = microwaveDetector;
				sensorCtrl.AddView(new DetectorParametersCtrl { Title = Resources.Settings, Detector = microwaveDetector });
				sensorCtrl.AddView(new Microwave.SignalCtrl { Title = Resources.Signal, Detector = microwaveDetector });
				// Scan and noise-immunity views get no Title here, unlike the settings and signal
				// views.
				sensorCtrl.AddView(new Microwave.ScanCtrl { Detector = microwaveDetector });
				sensorCtrl.AddView(new NoiseImmunityTestCtrl { Detector = microwaveDetector });
				views.Add(Tuple.Create<IDetectorView, int>(sensorCtrl, 0));
			}
			else if (detector is TriboelectricDetector triboelectricDetector)
			{
				// For example, a detector with two inputs gives "Input 1", "Input 2", advanced
				// settings and event log: four top-level entries.
				for (int i = 0; i < triboelectricDetector.Inputs.Count; i++)
				{
					var inputCtrl = new InputCtrl();
					// The displayed number is 1-based, while InputIndex stays 0-based.
					inputCtrl.Title = string.Format("{0} {1}", Resources.Input, i + 1);
					inputCtrl.Detector = triboelectricDetector;
					inputCtrl.InputIndex = i;
					inputCtrl.AddView(new InputSettingsCtrl { Title = Resources.Settings, Detector = triboelectricDetector, InputIndex = i });
					inputCtrl.AddView(new Triboelectric.SignalCtrl(FrequencyBand.F1) { Detector = triboelectricDetector, InputIndex = i });
					inputCtrl.AddView(new Triboelectric.SignalCtrl(FrequencyBand.F2) { Detector = triboelectricDetector, InputIndex = i });
					inputCtrl.AddView(new Triboelectric.ScanCtrl(FrequencyBand.F1) { Detector = triboelectricDetector, InputIndex = i });
					inputCtrl.AddView(new Triboelectric.ScanCtrl(FrequencyBand.F2) { Detector = triboelectricDetector, InputIndex = i });
					views.Add(Tuple.Create<IDetectorView, int>(inputCtrl, 0));
				}
			}
			else
			{
				// An unrecognized detector returns early, so it gets neither advanced settings nor
				// the event log.
				return views;
			}

			// The control panel is set before the detector, as AdvancedSettingsCtrl asks.
			var advancedSettingsCtrl = new AdvancedSettingsCtrl();
			advancedSettingsCtrl.ControlPanel = controlPanel;
			advancedSettingsCtrl.Detector = detector;
			views.Add(Tuple.Create<IDetectorView, int>(advancedSettingsCtrl, 0));
			// The event log is added last, so it ends the list.
			views.Add(Tuple.Create<IDetectorView, int>(new EventLogCtrl { Detector = detector }, 0));

			return views;
		}

		/// <summary>
		/// A microwave detector gets MicrowaveDetectorInfoCtrl; every other type, including
		/// unrecognized ones, gets the plain DetectorInfoCtrl. No detector is assigned here, and
		/// DetectorInfoCtrl.Detector must be set before InitializeModel.
		/// </summary>
		public static DetectorInfoCtrl CreateInfoView(Detector detector)
		{
			if (detector is MicrowaveDetector)
			{
				return new MicrowaveDetectorInfoCtrl();
			}

			return new DetectorInfoCtrl();
		}
	}
}
