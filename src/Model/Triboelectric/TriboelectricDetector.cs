/*
 * Models a triboelectric detector with one Input per sensor input, the number of inputs coming
 * from the model code. Parameter writes go to a single input by its one-based id. Each state
 * packet is parsed into the matching Input. An address change is written into the raw parameter
 * data of every input. The fence-type presets are passed in from outside and only exposed here.
 */
using System.Collections.Generic;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model.Triboelectric.Presets;
using DetectorControlPanel.Protocol;
using DetectorControlPanel.Protocol.Triboelectric;
namespace DetectorControlPanel.Model.Triboelectric
{
	internal class TriboelectricDetector : Detector
	{
		private readonly TriboelectricDetectorModelInfo m_modelInfo;

		private readonly List<Input> m_inputs;

		public TriboelectricDetector(DetectorId detectorId, IDetectorCommunication communication, FenceTypePresets presets)
			: base(detectorId, communication)
		{
			m_modelInfo = new TriboelectricDetectorModelInfo(detectorId.DeviceType.Value.ModelCode);
			FenceTypePresets = presets;
			m_inputs = new List<Input>();
			// An unknown model code gives zero inputs, so every later state packet is rejected.
			// One location property is added alongside each input.
			for (int i = 0; i < m_modelInfo.NumberOfInputs; i++)
			{
				m_inputs.Add(new Input(i));
				m_inputLocations.Add(new EquatableProperty<string>(-1));
			}
		}

		public override DetectorModelInfo ModelInfo
		{
			get
			{
				return m_modelInfo;
			}
		}

		public FenceTypePresets FenceTypePresets { get; }

		public IReadOnlyList<Input> Inputs
		{
			get
			{
				return m_inputs;
			}
		}

		protected override Request CreateSetParameterRequest(ParameterSet parameterSet, int inputIndex)
		{
			// Protocol input ids are one-based, so index 0 is sent as 1.
			return new SetDetectorParametersRequest(this, inputIndex + 1, parameterSet);
		}

		public override void ParseState(IPacketReader reader)
		{
			// Byte 0 holds the one-based input id. Both 0 and ids above the input count are
			// rejected. For example, with 2 inputs, id 2 selects m_inputs[1] and id 3 throws.
			int inputId = reader.ReadByte(0);
			if (inputId > m_inputs.Count || inputId == 0)
			{
				throw new ProtocolException(string.Format("Unexpected sensor id: {0}", inputId));
			}
			Input input = m_inputs[inputId - 1];
			// The alarm byte sits at offset 2 and the status byte at offset 4. In the alarm byte,
			// bit 1 sets Alarm mode, bit 2 sets AlarmF1 and bit 4 sets AlarmF2.
			int alarmState = reader.ReadByte(2);
			byte hardwareStatusByte = reader.ReadByte(4);
			input.AlarmState.Set(alarmState);
			if ((alarmState & 1) != 0)
			{
				input.Mode.Set(Mode.Alarm);
			}
			else
			{
				input.Mode.Set(Mode.Normal);
			}
			input.AlarmF1.Set((alarmState & 2) != 0);
			input.AlarmF2.Set((alarmState & 4) != 0);
			// Status bits 1, 2, 4 and 8 mean low voltage, short circuit, break and high noise,
			// passed in the constructor's parameter order.
			HardwareStatus hardwareStatus = new HardwareStatus((hardwareStatusByte & 1) != 0, (hardwareStatusByte & 2) != 0, (hardwareStatusByte & 4) != 0, (hardwareStatusByte & 8) != 0);
			input.HardwareStatus.Set(hardwareStatus);
			// The low-voltage bit also sets the detector-wide power-supply flag, so the most
			// recently parsed input decides that flag.
			bool isLowVoltage = (hardwareStatusByte & 1) != 0;
			base.PowerSupply.LowVoltage.Set(isLowVoltage);
		}

		protected override void OnDetectorAddressChanged(byte address)
		{
			foreach (Input input in Inputs)
			{
				input.Parameters.SetAddressInRawData(address);
			}
		}
	}
}
