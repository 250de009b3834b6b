/*
 * Immutable snapshot of one signal capture: its frequency band, its timestamp and its sample
 * array. The array is stored by reference, not copied.
 */
using System;
namespace DetectorControlPanel.Model.Triboelectric
{
	internal class SignalInfo
	{
		public SignalInfo(FrequencyBand frequencyBand, DateTimeOffset timeStamp, double[] signalSamples)
		{
			Band = frequencyBand;
			TimeStamp = timeStamp;
			SignalSamples = signalSamples;
		}

		public FrequencyBand Band { get; }

		public DateTimeOffset TimeStamp { get; }

		public double[] SignalSamples { get; }
	}
}
