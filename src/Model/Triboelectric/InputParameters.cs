/*
 * Parameter block for one input, built on the raw parameter data base class. It has observable
 * properties for setup method, fence type, gain, alarm rule and temperature correction, and
 * separate band settings for F1 and F2.
 */
using DetectorControlPanel.Protocol;
namespace DetectorControlPanel.Model.Triboelectric
{
	internal class InputParameters : RawParametersData
	{
		public InputParameters()
		{
			SetupMethod = new EquatableProperty<int>(-1);
			FenceTypeId = new EquatableProperty<int>(-1);
			Gain = new EquatableProperty<int>(-1);
			AlarmRule = new EquatableProperty<int>(-1);
			TemperatureCorrection = new EquatableProperty<int>(-1);
			// F1 and F2 each get their own FrequencyBandParameters instance, so changing one band
			// leaves the other unchanged.
			F1 = new FrequencyBandParameters();
			F2 = new FrequencyBandParameters();
		}

		public EquatableProperty<int> SetupMethod { get; }

		public EquatableProperty<int> FenceTypeId { get; }

		public EquatableProperty<int> Gain { get; }

		public EquatableProperty<int> AlarmRule { get; }

		public EquatableProperty<int> TemperatureCorrection { get; }

		public FrequencyBandParameters F1 { get; }

		public FrequencyBandParameters F2 { get; }
	}
}
