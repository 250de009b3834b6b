/*
 * Holds one signal reading: a timestamp, the sample array, the average level and three thresholds.
 * ToString writes all of these on one line and labels the positive, small and big thresholds as
 * PL, LL and HL.
 */
using System;
using System.Text;

namespace DetectorControlPanel.Model.Microwave
{
	internal class SignalInfo
	{
		private readonly double[] m_signalSamples;

		private readonly double m_averageSignalLevel;

		private readonly double m_positiveThreshold;

		private readonly double m_smallThreshold;

		private readonly double m_bigThreshold;

		private readonly DateTimeOffset m_time;

		public SignalInfo(
			DateTimeOffset timeStamp,
			double[] signalSamples,
			double averageSignalLevel,
			double positiveThreshold,
			double smallThreshold,
			double bigThreshold)
		{
			m_time = timeStamp;
			// The array is kept as the caller's reference, so later changes to it show up here.
			m_signalSamples = signalSamples;
			m_averageSignalLevel = averageSignalLevel;
			m_positiveThreshold = positiveThreshold;
			m_smallThreshold = smallThreshold;
			m_bigThreshold = bigThreshold;
		}

		public double[] SignalSamples => m_signalSamples;

		public double AverageSignalLevel => m_averageSignalLevel;

		public double PositiveThreshold => m_positiveThreshold;

		public double SmallThreshold => m_smallThreshold;

		public double BigThreshold => m_bigThreshold;

		public DateTimeOffset Time => m_time;

		public override string ToString()
		{
			var sb = new StringBuilder();
			// AppendFormat uses the current culture, so decimal separators follow it. Output looks
			// like "Average signal level: 1.5; PL: 2; LL: 1; HL: 3; Signal: 0.1 0.2".
			sb.AppendFormat("Average signal level: {0}; ", m_averageSignalLevel);
			sb.AppendFormat("PL: {0}; ", m_positiveThreshold);
			sb.AppendFormat("LL: {0}; ", m_smallThreshold);
			sb.AppendFormat("HL: {0}; ", m_bigThreshold);

			sb.Append("Signal:");
			foreach (var s in m_signalSamples)
			{
				sb.Append(" ");
				sb.Append(s);
			}
			return sb.ToString();
		}
	}
}
