using System;
using System.ComponentModel;
using System.Threading;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.Model.Triboelectric;
using Xunit;

namespace DetectorControlPanel.Tests
{
	/// <summary>
	/// Polling against the detector stand-in over a socat pty pair.
	/// </summary>
	public class ConnectionTests
	{
		[Theory]
		[InlineData("microwave", 2, typeof(MicrowaveDetector))]
		[InlineData("tribo", 3, typeof(TriboelectricDetector))]
		public void Polling_AgainstTheDetector_ReportsConnectedAndTheMatchingDetectorIsCreated(
			string type, int operatingType, Type detectorType)
		{
			TestSupport.UseInlineContext();
			using (var standIn = new DetectorStandIn(type))
			using (var panel = new ControlPanel())
			{
				CommunicationStatusChangedEventArgs status = null;
				Detector created = null;
				panel.DetectorCreated += (sender, e) => created = e.Detector;
				panel.Polling.CommunicationStatusChanged += (sender, e) =>
				{
					// Only a Connected report is kept; if none arrives, status stays null, but the
					// isConnected assertion fails first.
					if (e.CommunicationStatus == CommunicationStatus.Connected)
					{
						status = e;
					}
				};
				var connected = new ManualResetEventSlim();
				BackgroundWorker worker = TestSupport.StartPolling(panel, standIn.ProgramPort, connected);
				bool isConnected = connected.Wait(20000);
				// Polling stops before any assertion, so a failing one does not leave the worker
				// running on the port.
				TestSupport.StopPolling(worker);

				Assert.True(isConnected, "no Connected report within 20 s");
				Assert.Equal(7, status.DetectorAddress);
				Assert.Equal(operatingType, status.DeviceTypeId.OperatingTypeId);
				Assert.IsType(detectorType, created);
			}
		}
	}
}
