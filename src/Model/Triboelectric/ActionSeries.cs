/*
 * Packs an action count and a duration into one integer, with the count from bit 16 up and the
 * duration in the low bits. The text form shows the duration in tenths of a second.
 */
using System;
namespace DetectorControlPanel.Model.Triboelectric
{
	internal struct ActionSeries : IEquatable<ActionSeries>
	{
		const int Mask = 255;

		public ActionSeries(int data)
		{
			// Only 8 bits of each field are read. For example, 0x00030014 gives count 3 and
			// duration 20.
			Count = (data >> 16) & Mask;
			Duration = data & Mask;
		}

		public ActionSeries(int count, int duration)
		{
			Count = count;
			Duration = duration;
		}

		public int Count { get; }

		public int Duration { get; }

		public int AsInt
		{
			get
			{
				// This round-trips through the int constructor only when count and duration are
				// both in the range 0 to 255.
				return (Count << 16) | Duration;
			}
		}

		public bool Equals(ActionSeries other)
		{
			return Count == other.Count && Duration == other.Duration;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return (obj is ActionSeries) && Equals((ActionSeries)obj);
		}

		public override int GetHashCode()
		{
			return AsInt;
		}

		public override string ToString()
		{
			// Duration counts tenths of a second. Count 3 with duration 20 formats as "3 × 2.0"
			// followed by the seconds unit, using the current culture's decimal sign.
			double seconds = Duration * 0.1;
			return string.Format("{0} × {1:F1} {2}", Count, seconds, Properties.Resources.SI_second);
		}
	}
}
