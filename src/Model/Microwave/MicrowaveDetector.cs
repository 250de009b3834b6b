/*
 * Models one microwave detector. It builds its model info from the model code in its id and owns
 * parameter, state, signal-level, signal, spectrum and ADC objects, exposed through read-only
 * properties. A state packet is parsed by passing this object to DetectorStateResponse. A
 * parameter write becomes a SetDetectorParametersRequest for the whole detector. An address change
 * is written into the raw parameter data.
 */
using System;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model.Microwave.Presets;
using DetectorControlPanel.Protocol;
using DetectorControlPanel.Protocol.Microwave;
namespace DetectorControlPanel.Model.Microwave
{
	internal class MicrowaveDetector : Detector
	{
		private readonly MicrowaveDetectorModelInfo m_modelInfo;

		private readonly DetectorParameters m_parameters;

		private readonly DetectorState m_state;

		private readonly SignalLevelInfo m_signalLevel;

		private readonly Property<SignalInfo> m_signal;

		private readonly Spectrum m_spectrum;

		private readonly ADC m_adc;

		public MicrowaveDetector(DetectorId detectorId, IDetectorCommunication communication, SensitivityPresetsCollection presets)
			: base(detectorId, communication)
		{
			m_parameters = new DetectorParameters();
			m_state = new DetectorState();
			m_signalLevel = new SignalLevelInfo();
			m_signal = new Property<SignalInfo>(-1);
			m_spectrum = new Spectrum(0);
			m_adc = new ADC(65535, 2800.0);
			m_modelInfo = MicrowaveDetectorModelInfo.FromPacketData(detectorId.DeviceType.Value.ModelCode, presets);
		}

		public DetectorState State
		{
			get
			{
				return m_state;
			}
		}

		public DetectorParameters Parameters
		{
			get
			{
				return m_parameters;
			}
		}

		public ADC Adc
		{
			get
			{
				return m_adc;
			}
		}

		public override DetectorModelInfo ModelInfo
		{
			get
			{
				return m_modelInfo;
			}
		}

		public SignalLevelInfo SignalLevel
		{
			get
			{
				return m_signalLevel;
			}
		}

		public Property<SignalInfo> Signal
		{
			get
			{
				return m_signal;
			}
		}

		public Spectrum Spectrum
		{
			get
			{
				return m_spectrum;
			}
		}

		protected override Request CreateSetParameterRequest(ParameterSet parameterSet, int inputIndex)
		{
			// inputIndex is not used here; the request is built from the detector and the
			// parameter set alone.
			return new SetDetectorParametersRequest(this, parameterSet);
		}

		public override void ParseState(IPacketReader reader)
		{
			DetectorStateResponse.ParseResponseData(reader, this);
		}

		protected override void OnDetectorAddressChanged(byte address)
		{
			Parameters.SetAddressInRawData(address);
		}

		/// <summary>
		/// Returns how far abs is from avg as a percentage of avg, clamped to the range -100 to
		/// 200. For example, avg 50 and abs 80 give 60; abs 200 gives 300, clamped to 200; abs -10
		/// gives -120, clamped to -100.
		/// </summary>
		public double GetPercentDeviation(double avg, double abs, double zeroValue = double.NaN)
		{
			// double.Epsilon is the smallest positive double, so this test is true only for avg
			// equal to zero. That case returns zeroValue (NaN by default) instead of dividing.
			if (Math.Abs(avg) < double.Epsilon)
			{
				return zeroValue;
			}
			double result = (abs - avg) / avg * 100.0;
			if (result >= 0.0)
			{
				return Math.Min(result, 200.0);
			}
			return Math.Max(result, -100.0);
		}
	}
}
