using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Settings;
using Xunit;

namespace DetectorControlPanel.Tests
{
	/// <summary>
	/// Polling against the detector stand-in over a socat pty pair. The test runner itself must run
	/// with stubs/serial/libptyioctl.so preloaded, as tests/run.sh does.
	/// </summary>
	public class ConnectionTests
	{
		private static readonly string Stubs = Path.GetFullPath(
			Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs"));

		[Theory]
		[InlineData("microwave", 2, typeof(MicrowaveDetector))]
		[InlineData("tribo", 3, typeof(TriboelectricDetector))]
		public void Polling_AgainstTheDetector_ReportsConnectedAndTheMatchingDetectorIsCreated(
			string type, int operatingType, Type detectorType)
		{
			string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(directory);
			string programPort = Path.Combine(directory, "program");
			string detectorPort = Path.Combine(directory, "detector");
			Process socat = Start("socat", $"pty,raw,echo=0,link={programPort} pty,raw,echo=0,link={detectorPort}");
			Process detector = null;
			var worker = new BackgroundWorker { WorkerSupportsCancellation = true };
			TestSupport.UseInlineContext();
			var panel = new ControlPanel();
			try
			{
				SpinWait.SpinUntil(() => File.Exists(detectorPort), 5000);
				detector = Start("mono", $"\"{Stubs}/DetectorSimulator/bin/Debug/net48/DetectorSimulator.exe\" --type {type} --address 7 {detectorPort}");

				panel.Initialize();
				var connected = new ManualResetEventSlim();
				CommunicationStatusChangedEventArgs status = null;
				Detector created = null;
				panel.DetectorCreated += (sender, e) => created = e.Detector;
				// As MainForm2 does: a Connected report creates the detector.
				panel.Polling.CommunicationStatusChanged += (sender, e) =>
				{
					if (e.CommunicationStatus == CommunicationStatus.Connected)
					{
						status = e;
						panel.CreateDetector(e.DetectorAddress, e.DeviceTypeId);
						connected.Set();
					}
				};
				panel.Polling.SetSettings(new CommunicationSettings(panel) { PortName = programPort, BaudRate = 57600, DetectorAddress = 253 });
				worker.DoWork += (sender, e) => panel.Polling.DoPolling((BackgroundWorker)sender, e);
				worker.RunWorkerAsync();

				Assert.True(connected.Wait(20000), "no Connected report within 20 s");
				Assert.Equal(7, status.DetectorAddress);
				Assert.Equal(operatingType, status.DeviceTypeId.OperatingTypeId);
				Assert.IsType(detectorType, created);
			}
			finally
			{
				worker.CancelAsync();
				SpinWait.SpinUntil(() => !worker.IsBusy, 5000);
				panel.Dispose();
				Stop(detector);
				Stop(socat);
				Directory.Delete(directory, true);
			}
		}

		/// <summary>
		/// Starts the program with the pty library preloaded and its output discarded.
		/// </summary>
		private static Process Start(string fileName, string arguments)
		{
			var info = new ProcessStartInfo(fileName, arguments)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
			};
			info.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(Stubs, "serial", "libptyioctl.so");
			Process process = Process.Start(info);
			process.BeginOutputReadLine();
			return process;
		}

		private static void Stop(Process process)
		{
			if (process == null)
			{
				return;
			}

			if (!process.HasExited)
			{
				process.Kill();
			}

			process.WaitForExit();
			process.Dispose();
		}
	}
}
