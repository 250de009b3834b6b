/*
 * Records four fault conditions of a triboelectric input. It derives an any-fault flag and one
 * localized description, and compares statuses by all four flags.
 */
using System;
namespace DetectorControlPanel.Model.Triboelectric
{
	internal struct HardwareStatus : IEquatable<HardwareStatus>
	{
		/// <summary>
		/// The parameter order (low voltage, short circuit, break, noise) differs from the property
		/// order. TriboelectricDetector passes status bits 1, 2, 4 and 8 in this parameter order.
		/// </summary>
		public HardwareStatus(bool lowVoltage, bool shortCircuit, bool hasBreak, bool highNoise)
		{
			LowVoltage = lowVoltage;
			HighNoise = highNoise;
			Break = hasBreak;
			ShortCircuit = shortCircuit;
		}

		public bool Failure
		{
			get
			{
				// Any single condition is enough to count as a failure.
				if (LowVoltage || HighNoise || Break || ShortCircuit)
				{
					return true;
				}
				return false;
			}
		}

		public string Description
		{
			get
			{
				// Only one message is returned, by priority: low voltage, noise, break, short
				// circuit. For example, a break together with a short circuit shows only the break
				// text.
				if (LowVoltage)
				{
					return Properties.Resources.LowPower;
				}
				if (HighNoise)
				{
					return Properties.Resources.HighNoise;
				}
				if (Break)
				{
					return Properties.Resources.Break;
				}
				if (ShortCircuit)
				{
					return Properties.Resources.Closed;
				}
				return Properties.Resources.Normal;
			}
		}

		public bool LowVoltage { get; }

		public bool HighNoise { get; }

		public bool Break { get; }

		public bool ShortCircuit { get; }

		public bool Equals(HardwareStatus other)
		{
			if (other.Break == Break && other.HighNoise == HighNoise && other.LowVoltage == LowVoltage)
			{
				return other.ShortCircuit == ShortCircuit;
			}
			return false;
		}
	}
}
