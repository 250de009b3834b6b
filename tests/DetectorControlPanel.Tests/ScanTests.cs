using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Protocol;
using DetectorControlPanel.UI;
using Xunit;

namespace DetectorControlPanel.Tests
{
	public class ScanTests
	{
		[Fact]
		public void MicrowaveScanReplyReachesTheChartWhileTheViewIsActive()
		{
			var comm = new RecordingCommunication();
			var detector = TestSupport.Microwave(comm);
			using (var view = new UI.Microwave.ScanCtrl { Detector = detector })
			{
				view.InitializeModel();
				view.Activate();
				Request request = comm.RegularRequests.Single();
				Assert.Equal(new byte[] { 0xB5, 1, 0x50, 1, 1, 0x53 }, TestSupport.RequestBytes(request));

				// Bin i: current 100 + i at 1 + 4i, max 0x1000 + i at 3 + 4i.
				var data = new byte[85];
				for (int i = 0; i < 8; i++)
				{
					data[2 + 4 * i] = (byte)(100 + i);
					data[3 + 4 * i] = 0x10;
					data[4 + 4 * i] = (byte)i;
				}

				request.ParseResponse(TestSupport.Reply(1, 0x50, data));

				SpectrumChartBaseCtrl chart = Chart(view);
				Assert.Equal(Enumerable.Range(100, 8).Select(v => (ushort)v), CurrentLevels(chart));
				Assert.Equal(Enumerable.Range(0x1000, 8).Select(v => (double)v), chart.Series["MaxLevel"].Points.Select(p => p.YValues[0]));

				view.Deactivate();
				Assert.Empty(comm.RegularRequests);
			}
		}

		/// <summary>
		/// Input 3, F2: parameter 32, and the bins of the second band.
		/// </summary>
		[Fact]
		public void TriboelectricScanReplyReachesTheChartAndLeavingEndsTheScan()
		{
			var comm = new RecordingCommunication();
			var detector = TestSupport.Tribo(comm);
			using (var view = new UI.Triboelectric.ScanCtrl(FrequencyBand.F2) { Detector = detector, InputIndex = 2 })
			{
				view.InitializeModel();
				view.Activate();
				Request request = comm.RegularRequests.Single();
				Assert.Equal(32, TestSupport.RequestBytes(request)[4]);

				var data = new byte[85];
				data[0] = 32;
				for (int i = 0; i < 10; i++)
				{
					data[42 + 4 * i] = (byte)(50 + i);
					data[43 + 4 * i] = 0x20;
					data[44 + 4 * i] = (byte)i;
				}

				request.ParseResponse(TestSupport.Reply(1, 0x50, data));

				SpectrumChartBaseCtrl chart = Chart(view);
				Assert.Equal(Enumerable.Range(50, 10).Select(v => (ushort)v), CurrentLevels(chart));
				Assert.Equal(Enumerable.Range(0x2000, 10).Select(v => (double)v), chart.Series["MaxLevel"].Points.Select(p => p.YValues[0]));
				// Every input goes to Alarm but the scanned one, which is marked as being scanned.
				Assert.Equal(new[] { Model.Mode.Alarm, Model.Mode.Alarm, Model.Mode.Calibration, Model.Mode.Alarm },
					detector.Inputs.Select(input => input.Mode.Value));

				view.Deactivate();
				Assert.Empty(comm.RegularRequests);
				byte[] end = TestSupport.RequestBytes(comm.Commands.Single());
				Assert.Equal(0x50, end[2]);
				Assert.Equal(0, end[4]);
			}
		}

		[Fact]
		public void ZoomStopsAtOneAndTwentyAndTheSettingFollows()
		{
			var detector = TestSupport.Tribo(new RecordingCommunication());
			int savedZoom = Properties.Settings.Default.ScanZoom;
			using (var form = new Form())
			using (var view = new UI.Triboelectric.ScanCtrl(FrequencyBand.F1) { Detector = detector })
			{
				form.Controls.Add(view);
				form.Show();
				SpectrumChartBaseCtrl chart = Chart(view);
				Button zoomIn = Button(view, "btnZoomIn");
				Button zoomOut = Button(view, "btnZoomOut");

				try
				{
					for (int i = 0; i < 25; i++)
						zoomIn.PerformClick();
					Assert.Equal(20, Properties.Settings.Default.ScanZoom);
					Assert.Equal(65535.0 / 20, chart.ChartAreas[0].AxisY.Maximum);
					Assert.False(zoomIn.Enabled);

					for (int i = 0; i < 25; i++)
						zoomOut.PerformClick();
					Assert.Equal(1, Properties.Settings.Default.ScanZoom);
					Assert.Equal(65535.0, chart.ChartAreas[0].AxisY.Maximum);
					Assert.False(zoomOut.Enabled);
					Assert.True(zoomIn.Enabled);
				}
				finally
				{
					Properties.Settings.Default.ScanZoom = savedZoom;
				}
			}
		}

		/// <summary>
		/// AllowUnitIdModification is application-scoped and off unless a config file turns it on,
		/// so the first click sends nothing; the test then allows clicks as the view does, through
		/// CanClickLabels.
		/// </summary>
		[Fact]
		public void ClickOnALabelQueuesThatUnitIdWhenClickingIsAllowed()
		{
			var comm = new RecordingCommunication();
			var detector = TestSupport.Microwave(comm);
			// The parameter block the set request is written over, with unit ID 1.
			var block = new byte[25];
			block[17] = 1;
			new Protocol.Microwave.DetectorParametersRequest(detector).ParseResponse(TestSupport.Reply(1, 0x30, block));
			using (var form = new Form { ClientSize = new Size(600, 400) })
			using (var view = new UI.Microwave.ScanCtrl { Detector = detector, Dock = DockStyle.Fill })
			{
				form.Controls.Add(view);
				form.Show();
				view.InitializeModel();
				view.Activate();
				SpectrumChartBaseCtrl chart = Chart(view);
				chart.Refresh();
				Point label = LabelCentre(chart, 3);

				Click(chart, label);
				Assert.Empty(comm.Commands);

				chart.CanClickLabels = true;
				Click(chart, label);
				byte[] bytes = TestSupport.RequestBytes(comm.Commands.Single());
				Assert.Equal(0xB0, bytes[2]);
				Assert.Equal(3, bytes[4 + 17]);
			}
		}

		private static SpectrumChartBaseCtrl Chart(Control view)
		{
			return view.Controls.OfType<SpectrumChartBaseCtrl>().Single();
		}

		private static Button Button(Control view, string name)
		{
			return (Button)view.Controls.Find(name, true).Single();
		}

		private static ushort[] CurrentLevels(SpectrumChartBaseCtrl chart)
		{
			return (ushort[])typeof(SpectrumChartBaseCtrl).GetField("m_currentLevels", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);
		}

		/// <summary>
		/// The middle of the label the chart paints under channel id, from the laid-out chart area.
		/// </summary>
		private static Point LabelCentre(SpectrumChartBaseCtrl chart, int id)
		{
			var area = chart.ChartAreas[0];
			RectangleF position = area.Position.ToRectangleF();
			RectangleF inner = area.InnerPlotPosition.ToRectangleF();
			float left = chart.ClientSize.Width * (position.X + position.Width * inner.X / 100) / 100;
			float width = chart.ClientSize.Width * position.Width * inner.Width / 10000;
			float bottom = chart.ClientSize.Height * (position.Y + position.Height * inner.Bottom / 100) / 100;
			double fraction = (id - area.AxisX.Minimum) / (area.AxisX.Maximum - area.AxisX.Minimum);
			return new Point((int)(left + fraction * width), (int)(bottom + 1.5 * area.AxisX.LabelStyle.Font.Height));
		}

		private static void Click(Control control, Point point)
		{
			typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
		}
	}
}
