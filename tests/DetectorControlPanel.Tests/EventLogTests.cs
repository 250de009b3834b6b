using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;
using DetectorControlPanel.Protocol;
using DetectorControlPanel.UI;
using Xunit;

namespace DetectorControlPanel.Tests
{
	public class EventLogTests
	{
		/// <summary>
		/// The detector's reply for a message id of a three-message log: the message, or the end
		/// marker (year 0xFF) past the last one.
		/// </summary>
		private static IPacketReader LogReply(int messageId)
		{
			if (messageId > 3)
			{
				return TestSupport.Reply(1, 97, new byte[] { 0, 3, 0, (byte)messageId, 0xFF, 0, 0, 0, 0, 0 });
			}

			var data = new byte[] { 0, 3, 0, (byte)messageId, 24, 3, 5, 10, 20, (byte)messageId }
				.Concat(TestSupport.Encoding.GetBytes("Event " + messageId)).ToArray();
			return TestSupport.Reply(1, 97, data);
		}

		/// <summary>
		/// The detector ControlPanel makes before the device type is known; the control panel keeps
		/// its Messages from the log replies.
		/// </summary>
		private static Detector CreateDetector(ControlPanel panel)
		{
			Detector detector = null;
			panel.DetectorCreated += (sender, e) => detector = e.Detector;
			panel.CreateDetector(1, default(DeviceTypeId));
			return detector;
		}

		/// <summary>
		/// The request the polling sends next: its queued commands first, then its regular requests
		/// in turn.
		/// </summary>
		private static Request NextRequest(Polling polling)
		{
			return (Request)typeof(Polling).GetMethod("GetRequest", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(polling, null);
		}

		[Fact]
		public void EventLogRequest_FedTheLog_FillsTheMessagesAndStaysAtTheEndMarker()
		{
			TestSupport.UseInlineContext();
			using (var panel = new ControlPanel())
			{
				Detector detector = CreateDetector(panel);
				var request = new EventLogRequest(detector, 1);

				for (int i = 0; i < 5; i++)
				{
					request.ParseResponse(LogReply(request.MessageId));
				}

				Assert.Equal(new[] { 1, 2, 3 }, detector.Messages.Keys.OrderBy(id => id));
				Assert.Equal("Event 2", detector.Messages[2].Message);
				Assert.Equal(new DateTime(2024, 3, 5, 10, 20, 2), detector.Messages[2].TimeStamp);
				Assert.Equal(3, detector.EventLogMessageCount.Value);
				byte[] bytes = TestSupport.RequestBytes(request);
				Assert.Equal(new byte[] { 0, 4 }, new[] { bytes[4], bytes[5] });
			}
		}

		[Fact]
		public void Clear_EmptiesTheMessagesAndReadsAgainFromTheFirst()
		{
			TestSupport.UseInlineContext();
			using (var panel = new ControlPanel())
			{
				// Made before the form, which puts its own context on the thread.
				Detector detector = CreateDetector(panel);
				using (var form = new Form())
				{
					var view = new EventLogCtrl { Detector = detector };
					form.Controls.Add(view);
					form.Show();
					view.InitializeModel();
					view.Activate();
					// The name and relay status requests CreateDetector queues go first.
					NextRequest(panel.Polling);
					NextRequest(panel.Polling);
					var request = Assert.IsType<EventLogRequest>(NextRequest(panel.Polling));
					for (int i = 0; i < 4; i++)
					{
						request.ParseResponse(LogReply(request.MessageId));
					}

					var list = (ListView)view.Controls.Find("lvMessages", true)[0];
					view.OnTimer();
					Assert.Equal(new[] { "3", "2", "1" }, list.Items.Cast<ListViewItem>().Select(item => item.Text));

					((Button)view.Controls.Find("btnClear", true)[0]).PerformClick();
					var clear = Assert.IsType<ClearEventLogRequest>(NextRequest(panel.Polling));
					clear.ParseResponse(TestSupport.Reply(1, 97, new byte[] { 0, 0, 0, 1, 0xFF, 0, 0, 0, 0, 0 }));
					view.OnTimer();

					Assert.Empty(detector.Messages);
					Assert.Empty(list.Items);
					Assert.Equal(1, request.MessageId);
					view.Deactivate();
					Assert.Null(NextRequest(panel.Polling));
				}
			}
		}

		[Fact]
		public void SaveMessages_WritesNumberTimeAndTextNewestFirst()
		{
			var detector = TestSupport.Tribo(new RecordingCommunication());
			for (int id = 1; id <= 3; id++)
			{
				detector.Messages[id] = new EventLogMessage(id, new DateTime(2024, 3, 5, 10, 20, id), "Event " + id);
			}
			// After the detector's log wrapped, ids run past the number of messages.
			detector.Messages[7] = new EventLogMessage(7, new DateTime(2024, 3, 5, 10, 20, 7), "Event 7");

			string path = Path.GetTempFileName();
			try
			{
				detector.SaveMessages(path);

				Assert.Equal(new[]
				{
					"0007\t05.03.2024 10:20:07\tEvent 7",
					"0003\t05.03.2024 10:20:03\tEvent 3",
					"0002\t05.03.2024 10:20:02\tEvent 2",
					"0001\t05.03.2024 10:20:01\tEvent 1"
				}, File.ReadAllLines(path));
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
