/*
 * Tests for the triboelectric dialogs. Each test loads sensor parameters into a detector by
 * parsing a reply, drives a form, closes it with OK, and then checks the commands the recording
 * stub captured. Request data is read from offset 4, where byte 0 is the sensor id, matching the
 * layout of the loaded reply.
 */
using System.Linq;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Triboelectric;
using DetectorControlPanel.Protocol.Triboelectric;
using DetectorControlPanel.UI;
using DetectorControlPanel.UI.Triboelectric;
using Xunit;

namespace DetectorControlPanel.Tests
{
	public class TriboelectricDialogTests
	{
		/// <summary>
		/// Reads the parameters of a sensor from its reply, whose byte 0 echoes the sensor id.
		/// </summary>
		private static void LoadInput(TriboelectricDetector detector, int sensorId, byte[] data)
		{
			data[0] = (byte)sensorId;
			DetectorParametersResponse.ParseResponseData(TestSupport.Reply(1, 0x30, data), detector, sensorId);
		}

		/// <summary>
		/// Show creates the window so that Close runs the form's closing handling, where the tests
		/// expect commands to be sent. DialogResult is set beforehand so that handling sees OK.
		/// </summary>
		private static void Close(Form form, DialogResult result)
		{
			form.Show();
			form.DialogResult = result;
			form.Close();
		}

		[Fact]
		public void ActionTimeF1_SendsDurationAndCountAtBytes19And21()
		{
			var communication = new RecordingCommunication();
			var detector = TestSupport.Tribo(communication);
			LoadInput(detector, 1, new byte[25]);

			using (var form = new ActionTimeForm(detector, DetectorParameterId.ActionCountF1))
			{
				// The assertion expects 15 at byte 19 and 3 at byte 21, so the second argument
				// lands first in the request.
				form.SetValue(new ActionSeries(3, 15));
				Close(form, DialogResult.OK);
			}

			byte[] bytes = TestSupport.RequestBytes(communication.Commands.Single());
			Assert.Equal(new byte[] { 15, 3 }, new[] { bytes[4 + 19], bytes[4 + 21] });
		}

		/// <summary>
		/// Byte 5 of input 1 holds the Special method's bits 0 and 1 beside alarm rule AND and
		/// temperature correction ON.
		/// </summary>
		[Fact]
		public void SetupMethodManualAfterSpecial_ClearsBothBitsOfTheSpecialMethodOnly()
		{
			var communication = new RecordingCommunication();
			var detector = TestSupport.Tribo(communication);
			var data = new byte[25];
			// 0x0F sets bits 0 to 3, so the test can see that bits 2 and 3 survive.
			data[5] = 0x0F;
			data[6] = SetupMethod.Special;
			LoadInput(detector, 1, data);

			using (var form = new SetupMethodForm(detector))
			{
				form.SetValues(SetupMethod.Manual, new[] { 0, 1, 2 }, new SetupMethodFormatter());
				Close(form, DialogResult.OK);
			}

			byte[] bytes = TestSupport.RequestBytes(communication.Commands.Single());
			// Clearing bits 0 and 1 of 0x0F leaves 0x0C.
			Assert.Equal(new byte[] { 0x0C, SetupMethod.Manual }, new[] { bytes[4 + 5], bytes[4 + 6] });
		}

		[Fact]
		public void CopyFromInput1ToInputs2And4_SendsInput1ValuesToSensors2And4()
		{
			var communication = new RecordingCommunication();
			var detector = TestSupport.Tribo(communication);
			// Gain, flags (alarm rule AND, temperature correction ON), method, fence type,
			// thresholds, overcoming times, hardnesses and action series of input 1.
			var source = new byte[25];
			new byte[] { 2, 0x0C, 1, 3, 0, 0x03, 0xE8, 0x07, 0xD0, 0, 0, 20, 30, 5, 6, 12, 13, 3, 4 }.CopyTo(source, 4);
			LoadInput(detector, 1, source);
			// Inputs 2 to 4 start as zeros so copied values stand out; input 3 stays unchecked and
			// must get no command.
			for (int sensorId = 2; sensorId <= 4; sensorId++)
			{
				LoadInput(detector, sensorId, new byte[25]);
			}

			using (var form = new CopyInputSettingsForm())
			{
				// Index 0 selects input 1 as the source, as the expected data shows.
				form.Init(0, detector);
				((CheckBox)form.Controls.Find("chkInput2", true)[0]).Checked = true;
				((CheckBox)form.Controls.Find("chkInput4", true)[0]).Checked = true;
				Close(form, DialogResult.OK);
			}

			// Dropping the first 4 bytes aligns each request with the reply layout, so index 0
			// holds the sensor id.
			var sent = communication.Commands.Select(c => TestSupport.RequestBytes(c).Skip(4).ToArray()).ToList();
			Assert.Equal(new byte[] { 2, 4 }, sent.Select(data => data[0]));
			// All 19 parameter bytes, from 4 to 22, must match input 1's.
			Assert.All(sent, data => Assert.Equal(source.Skip(4).Take(19), data.Skip(4).Take(19)));
		}
	}
}
