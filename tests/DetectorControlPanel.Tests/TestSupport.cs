using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.Model.Microwave.Presets;
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Model.Triboelectric.Presets;
using DetectorControlPanel.Protocol;
using DetectorControlPanel.Settings;

namespace DetectorControlPanel.Tests
{
	/// <summary>
	/// Runs posted callbacks at once, so model properties notify inside Set as on the UI thread.
	/// </summary>
	internal class InlineSynchronizationContext : SynchronizationContext
	{
		public override void Post(SendOrPostCallback d, object state)
		{
			d(state);
		}
	}

	/// <summary>
	/// Communication that records what the program queues instead of sending it.
	/// </summary>
	internal class RecordingCommunication : IDetectorCommunication
	{
		public readonly List<Request> Commands = new List<Request>();
		public readonly List<Request> RegularRequests = new List<Request>();

		public void AddCommand(Request command)
		{
			Commands.Add(command);
		}

		public void AddRegularRequest(Request request)
		{
			RegularRequests.Add(request);
		}

		public void RemoveRegularRequest(byte commandId)
		{
			RegularRequests.RemoveAll(r => r.Command == commandId);
		}
	}

	/// <summary>
	/// Builds packets as the serial line carries them, and detectors the way ControlPanel does;
	/// runs polling and the programs that stand in for the detector and the serial line.
	/// </summary>
	internal static class TestSupport
	{
		public static readonly Encoding Encoding = Encoding.GetEncoding(1251);

		public static readonly string Stubs = Path.GetFullPath(
			Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs"));

		/// <summary>
		/// Makes model events run inline on the calling thread; call before creating a model.
		/// </summary>
		public static void UseInlineContext()
		{
			SynchronizationContext.SetSynchronizationContext(new InlineSynchronizationContext());
		}

		/// <summary>
		/// The bytes Polling would write for the request.
		/// </summary>
		public static byte[] RequestBytes(Request request)
		{
			var buffer = new byte[512];
			int length = new RequestPacket(buffer, Encoding).FillBuffer(request);
			var result = new byte[length];
			System.Array.Copy(buffer, result, length);
			return result;
		}

		/// <summary>
		/// A validated reply from the detector at the address, as Polling reads it.
		/// </summary>
		public static IPacketReader Reply(byte address, byte responseId, byte[] data)
		{
			var buffer = new byte[512];
			buffer[0] = 0xB5;
			buffer[1] = 0;
			buffer[2] = address;
			buffer[3] = responseId;
			buffer[4] = (byte)data.Length;
			data.CopyTo(buffer, 5);
			int length = data.Length + 6;
			byte sum = 0;
			for (int i = 1; i < length - 1; i++)
			{
				sum += buffer[i];
			}

			buffer[length - 1] = sum;
			var packet = new ResponsePacket(buffer, Encoding);
			packet.ValidateResponse(length);
			return packet;
		}

		/// <summary>
		/// Parses a device id reply into the id, as Polling does on connection.
		/// </summary>
		public static DetectorId ParseDeviceId(DetectorId detectorId, byte address, byte operatingType, byte modelCode)
		{
			var data = new byte[48];
			data[0] = 2;
			data[1] = 5;
			data[2] = 11;
			data[3] = 26;
			data[4] = 0x04;
			data[5] = 0xD2;
			data[6] = operatingType;
			data[7] = modelCode;
			var request = new DeviceIdRequest(detectorId);
			request.SetAddress(DetectorAddress.Any.AsByte);
			request.ParseResponse(Reply(address, CommandResponseID.DeviceId, data));
			return detectorId;
		}

		public static SensitivityPresetsCollection MicrowavePresets()
		{
			var presets = new SensitivityPresetsCollection();
			presets.Load(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Presets", "MicrowaveDetectors.xml"));
			return presets;
		}

		public static FenceTypePresets FencePresets()
		{
			var presets = new FenceTypePresets();
			presets.Load(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Presets", "FenceTypes.xml"));
			return presets;
		}

		/// <summary>
		/// A microwave detector (model code 0x34) at address 1 whose requests are recorded.
		/// </summary>
		public static MicrowaveDetector Microwave(RecordingCommunication communication, byte modelCode = 0x34)
		{
			UseInlineContext();
			var id = ParseDeviceId(new DetectorId(), 1, 2, modelCode);
			var detector = new MicrowaveDetector(id, communication, MicrowavePresets());
			detector.DetectorAddress.Set(1);
			return detector;
		}

		/// <summary>
		/// A four-input triboelectric detector at address 1 whose requests are recorded.
		/// </summary>
		public static TriboelectricDetector Tribo(RecordingCommunication communication, byte modelCode = 2)
		{
			UseInlineContext();
			var id = ParseDeviceId(new DetectorId(), 1, 3, modelCode);
			var detector = new TriboelectricDetector(id, communication, FencePresets());
			detector.DetectorAddress.Set(1);
			return detector;
		}

		/// <summary>
		/// Runs the control panel's polling on the port at 57600 baud in a background worker, joined
		/// as MainForm joins it: a Connected report creates the detector, then sets connected.
		/// </summary>
		public static BackgroundWorker StartPolling(ControlPanel panel, string portName, ManualResetEventSlim connected)
		{
			panel.Initialize();
			panel.Polling.CommunicationStatusChanged += (sender, e) =>
			{
				if (e.CommunicationStatus == CommunicationStatus.Connected)
				{
					panel.CreateDetector(e.DetectorAddress, e.DeviceTypeId);
					connected.Set();
				}
			};
			panel.Polling.SetSettings(new CommunicationSettings(panel) { PortName = portName, BaudRate = 57600, DetectorAddress = 253 });
			var worker = new BackgroundWorker { WorkerSupportsCancellation = true };
			worker.DoWork += (sender, e) => panel.Polling.DoPolling((BackgroundWorker)sender, e);
			worker.RunWorkerAsync();
			return worker;
		}

		public static void StopPolling(BackgroundWorker worker)
		{
			worker.CancelAsync();
			SpinWait.SpinUntil(() => !worker.IsBusy, 5000);
		}

		/// <summary>
		/// Pumps the window messages until the condition holds or the milliseconds have passed, and
		/// returns the condition.
		/// </summary>
		public static bool PumpUntil(Func<bool> condition, int milliseconds)
		{
			var watch = Stopwatch.StartNew();
			while (!condition() && watch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}

			return condition();
		}

		/// <summary>
		/// Starts the program with the pty library preloaded and its output discarded.
		/// </summary>
		public static Process Start(string fileName, string arguments)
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

		public static void Stop(Process process)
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
