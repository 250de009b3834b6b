/*
 * Packs five microwave fault flags into one integer bit set and reads them back as named booleans,
 * a combined Failure flag and one localized description. Only the constructor sets bits. Each
 * getter masks the same field, and equality and hashing use the raw integer, so two statuses with
 * the same flags are equal.
 */
using System;
using DetectorControlPanel.Properties;
namespace DetectorControlPanel.Model.Microwave
{
	internal struct HardwareStatus : IEquatable<HardwareStatus>
	{
		private const int PowerIsLowMask = 1;

		private const int LevelIsTooHighMask = 2;

		private const int LevelIsTooLowMask = 4;

		private const int NoiseLevelIsTooHighMask = 8;

		private const int HardwareFailureMask = 16;

		private readonly int m_signalState;

		/// <summary>
		/// Each flag sets its mask bit: low power 1, high 2, low 4, noise 8, failure 16.
		/// </summary>
		public HardwareStatus(bool lowPower, bool isHigh, bool isLow, bool noisy, bool failure)
		{
			m_signalState = 0;
			if (lowPower)
			{
				m_signalState |= PowerIsLowMask;
			}
			if (isHigh)
			{
				m_signalState |= LevelIsTooHighMask;
			}
			if (isLow)
			{
				m_signalState |= LevelIsTooLowMask;
			}
			if (noisy)
			{
				m_signalState |= NoiseLevelIsTooHighMask;
			}
			if (failure)
			{
				m_signalState |= HardwareFailureMask;
			}
		}

		public bool Failure
		{
			get
			{
				// True when any of the five bits is set, not only the hardware-failure bit; for
				// example, low power alone (value 1) makes it true.
				return m_signalState != 0;
			}
		}

		public bool LowPower
		{
			get
			{
				return (m_signalState & PowerIsLowMask) != 0;
			}
		}

		public bool HardwareFailure
		{
			get
			{
				return (m_signalState & HardwareFailureMask) != 0;
			}
		}

		public bool HighSignalNoise
		{
			get
			{
				return (m_signalState & NoiseLevelIsTooHighMask) != 0;
			}
		}

		public bool LowSignal
		{
			get
			{
				return (m_signalState & LevelIsTooLowMask) != 0;
			}
		}

		public bool HighSignal
		{
			get
			{
				return (m_signalState & LevelIsTooHighMask) != 0;
			}
		}

		public string Description
		{
			get
			{
				// Only one message is returned, chosen by priority: low power, hardware failure,
				// noise, low level, high level. For example, value 18 (failure 16 plus high 2)
				// yields the hardware-failure text.
				if (LowPower)
				{
					return Resources.LowPowerSupplyVoltage;
				}
				if (HardwareFailure)
				{
					return Resources.HardwareFailure;
				}
				if (HighSignalNoise)
				{
					return Resources.HighNoise;
				}
				if (LowSignal)
				{
					return Resources.SignalLevelIsTooLow;
				}
				if (HighSignal)
				{
					return Resources.SignalLevelIsTooHigh;
				}
				return Resources.Normal;
			}
		}

		public bool Equals(HardwareStatus other)
		{
			return m_signalState == other.m_signalState;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			return obj is HardwareStatus && Equals((HardwareStatus)obj);
		}

		public override int GetHashCode()
		{
			// The hash is the bit set itself, which keeps it consistent with Equals comparing that
			// same integer.
			return m_signalState;
		}
	}
}
