using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using DetectorControlPanel.Model;
using DetectorControlPanel.Model.Microwave;
using DetectorControlPanel.Model.Relays;
using DetectorControlPanel.UI;
using DetectorControlPanel.UI.Microwave;
using Xunit;

namespace DetectorControlPanel.Tests
{
	public class MicrowaveDialogTests
	{
		private readonly RecordingCommunication m_communication = new RecordingCommunication();
		private readonly MicrowaveDetector m_detector;

		public MicrowaveDialogTests()
		{
			m_detector = TestSupport.Microwave(m_communication);
			// As if the detector's parameters had been read: the request starts from them.
			m_detector.Parameters.SetRawData(1, new byte[25]);
		}

		/// <summary>
		/// Shows the dialog and closes it as its OK or Cancel button would.
		/// </summary>
		private static void Close(Form form, DialogResult result)
		{
			form.Show();
			form.DialogResult = result;
			form.Close();
		}

		/// <summary>
		/// The data block of the only queued request: byte N of it is Data[N].
		/// </summary>
		private byte[] SentData()
		{
			return TestSupport.RequestBytes(m_communication.Commands.Single()).Skip(4).ToArray();
		}

		private static int UInt16At(byte[] data, int offset)
		{
			return (data[offset] << 8) | data[offset + 1];
		}

		[Fact]
		public void ZoneLength3_WithType10Presets_SendsZoneItsSensitivityAndThresholds()
		{
			var presets = ((MicrowaveDetectorModelInfo)m_detector.ModelInfo).SensitivityPresets;
			Assert.Equal("Type10", presets.DetectorModelName);

			using (var form = new ParameterForm(m_detector, DetectorParameterId.ZoneLength, presets))
			{
				form.SetValues(3, new[] { 1, 2, 3, 4, 5 }, new ZoneLengthFormatter());
				Close(form, DialogResult.OK);
			}

			byte[] data = SentData();
			Assert.Equal(new[] { 3, 20, 40, 30, 60 },
				new[] { data[7], data[8], UInt16At(data, 9), UInt16At(data, 11), UInt16At(data, 13) });
		}

		[Fact]
		public void ManualSetupMethod_SnapsSensitivityToTheNearestListedOne()
		{
			var presets = ((MicrowaveDetectorModelInfo)m_detector.ModelInfo).SensitivityPresets;
			m_detector.Parameters.Sensitivity.Set(28);

			using (var form = new SetupMethodForm(m_detector, presets))
			{
				form.SetValue(SetupMethod.Manual);
				Close(form, DialogResult.OK);
			}

			byte[] data = SentData();
			Assert.Equal(new[] { SetupMethod.Manual, 30, 36, 26, 54 },
				new[] { data[6], data[8], UInt16At(data, 9), UInt16At(data, 11), UInt16At(data, 13) });
		}

		[Fact]
		public void AddressDialog_SendsTheNewAddressAtByte24()
		{
			using (var form = new DetectorAddressForm(m_detector))
			{
				((TrackBar)form.Controls.Find("trackBar", true)[0]).Value = 7;
				Close(form, DialogResult.OK);
			}

			byte[] bytes = TestSupport.RequestBytes(m_communication.Commands.Single());
			Assert.Equal(1, bytes[1]);
			Assert.Equal(7, bytes[4 + 24]);
		}

		[Fact]
		public void RelayDialog_SendsNormallyOpenAs0x40ForEveryRelay()
		{
			using (var form = new RelayContactForm(m_detector))
			{
				form.SetValues(new RelayContactSettings(2, new BitVector32(0)));
				((RadioButton)form.Controls.Find("rbtOpened", true)[0]).Checked = true;
				Close(form, DialogResult.OK);
			}

			Assert.Equal(new byte[] { 0x40, 0x40 }, SentData().Take(2));
		}

		[Fact]
		public void Cancel_QueuesNothing()
		{
			var relays = new RelayContactSettings(2, new BitVector32(0));
			var forms = new Form[]
			{
				new ParameterForm(m_detector, DetectorParameterId.ThresholdPl, null),
				new RelayContactForm(m_detector),
				new DetectorLocationForm(m_detector, 0),
			};
			((ParameterForm)forms[0]).SetValues(20, new[] { 10, 20 }, new PercentFormatter());
			((RelayContactForm)forms[1]).SetValues(relays);

			foreach (var form in forms)
			{
				Close(form, DialogResult.Cancel);
				form.Dispose();
			}

			Assert.Empty(m_communication.Commands);
		}
	}
}
