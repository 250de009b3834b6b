/*
 * Holds the settings of one frequency band as observable properties: threshold, overcome time,
 * fence hardness and the packed action series. The threshold limits are constants for callers to
 * apply; this class does not enforce them.
 */
namespace DetectorControlPanel.Model.Triboelectric
{
	internal class FrequencyBandParameters
	{
		public const int MinimalThreshold = 10;

		public const int MaximalThreshold = 30000;

		public FrequencyBandParameters()
		{
			Threshold = new EquatableProperty<int>(-1);
			OvercomeTime = new EquatableProperty<int>(-1);
			FenceHardness = new EquatableProperty<int>(-1);
			ActionCount = new EquatableProperty<ActionSeries>(-1);
		}

		public EquatableProperty<int> Threshold { get; }

		public EquatableProperty<int> OvercomeTime { get; }

		public EquatableProperty<int> FenceHardness { get; }

		public EquatableProperty<ActionSeries> ActionCount { get; }
	}
}
