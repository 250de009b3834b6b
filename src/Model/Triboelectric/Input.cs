/*
 * Holds everything tracked for one sensor input of a triboelectric detector. This covers the live
 * signal, the overcome and destruction spectra and levels, the raw alarm state with the mode and
 * per-band alarms derived from it, hardware status, parameters, resistance and temperature.
 * TriboelectricDetector creates one Input per input and fills the alarm and status properties each
 * time it parses a state packet for that input.
 */
namespace DetectorControlPanel.Model.Triboelectric
{
	internal class Input
	{
		private readonly int m_sensorIndex;
		private readonly Spectrum m_overcomeSpectrum;
		private readonly Spectrum m_destructionSpectrum;
		private readonly EquatableProperty<int> m_overcomeLevel;
		private readonly EquatableProperty<int> m_destructionLevel;
		private readonly EquatableProperty<int> m_alarmState;

		public Input(int sensorIndex)
		{
			m_sensorIndex = sensorIndex;
			Signal = new Property<SignalInfo>(-1);
			m_overcomeSpectrum = new Spectrum(sensorIndex);
			m_destructionSpectrum = new Spectrum(sensorIndex);
			m_overcomeLevel = new EquatableProperty<int>(-1);
			m_destructionLevel = new EquatableProperty<int>(-1);
			m_alarmState = new EquatableProperty<int>(sensorIndex);
			AlarmF1 = new EquatableProperty<bool>(-1);
			AlarmF2 = new EquatableProperty<bool>(-1);
			Mode = new EquatableProperty<Mode>(sensorIndex);
			HardwareStatus = new EquatableProperty<HardwareStatus>(-1);
			Parameters = new InputParameters();
			Resistance = new EquatableProperty<double>(-1);
			Temperature = new EquatableProperty<double>(-1);
		}

		public Spectrum OvercomeSpectrum
		{
			get
			{
				return m_overcomeSpectrum;
			}
		}

		public Spectrum DestructionSpectrum
		{
			get
			{
				return m_destructionSpectrum;
			}
		}

		/// <summary>
		/// Zero-based, while the protocol's input ids are one-based; TriboelectricDetector
		/// subtracts 1 when it picks an Input.
		/// </summary>
		public int SensorIndex
		{
			get
			{
				return m_sensorIndex;
			}
		}

		/// <summary>
		/// Holds the raw alarm byte. TriboelectricDetector.ParseState derives Mode from its bit 1,
		/// AlarmF1 from bit 2 and AlarmF2 from bit 4.
		/// </summary>
		public EquatableProperty<int> AlarmState
		{
			get
			{
				return m_alarmState;
			}
		}

		public EquatableProperty<bool> AlarmF1 { get; }

		public EquatableProperty<bool> AlarmF2 { get; }

		public EquatableProperty<Mode> Mode { get; }

		public EquatableProperty<HardwareStatus> HardwareStatus { get; }

		public InputParameters Parameters { get; }

		public EquatableProperty<int> OvercomeLevel
		{
			get
			{
				return m_overcomeLevel;
			}
		}

		public EquatableProperty<int> DestructionLevel
		{
			get
			{
				return m_destructionLevel;
			}
		}

		public EquatableProperty<double> Resistance { get; }

		public EquatableProperty<double> Temperature { get; }

		public Property<SignalInfo> Signal { get; }
	}
}
