/*
 * Immutable set of contact kinds for up to 32 relays, one bit per relay in a BitVector32, where a
 * set bit means normally opened. The indexer, AreAllContacts and GetDescription read only the
 * first Count bits. Equality compares the count and the whole 32-bit word.
 */
using System;
using System.Collections.Specialized;
using DetectorControlPanel.Properties;
namespace DetectorControlPanel.Model.Relays
{
	internal struct RelayContactSettings : IEquatable<RelayContactSettings>
	{
		private readonly BitVector32 m_settings;

		public const int MaxCount = 32;

		public RelayContactSettings(int relaysCount, BitVector32 contactStatus)
		{
			if (relaysCount > MaxCount)
			{
				throw new ArgumentException("Invalid relay count", "relaysCount");
			}
			Count = relaysCount;
			m_settings = new BitVector32(contactStatus);
		}

		public int Count { get; }

		public RelayContacts this[int relayIndex]
		{
			get
			{
				if (relayIndex < 0 || relayIndex >= Count)
				{
					throw new ArgumentException("Invalid relay index", "relayIndex");
				}
				return RelayConverter.FromBoolean(m_settings[IndexToMask(relayIndex)]);
			}
		}

		public bool AreAllContacts(RelayContacts c)
		{
			// A set of zero relays never counts as having all contacts of a kind.
			if (Count == 0)
			{
				return false;
			}
			for (int relayIndex = 0; relayIndex < Count; relayIndex++)
			{
				if (RelayConverter.ToBoolean(c) != m_settings[IndexToMask(relayIndex)])
				{
					return false;
				}
			}
			return true;
		}

		public string GetDescription()
		{
			if (Count == 0)
			{
				return Resources.NA;
			}
			int closedContacts = 0;
			int openedContacts = 0;
			for (int relayIndex = 0; relayIndex < Count; relayIndex++)
			{
				// A set bit counts as opened, matching RelayConverter.FromBoolean(true), which
				// returns NormallyOpened.
				if (m_settings[IndexToMask(relayIndex)])
				{
					openedContacts++;
				}
				else
				{
					closedContacts++;
				}
			}
			// A single kind text is returned only when every relay agrees. For example, three
			// relays with bits 1, 0, 1 give the Mixed text.
			if (openedContacts == Count)
			{
				return RelayConverter.ToString(RelayConverter.FromBoolean(true));
			}
			if (closedContacts == Count)
			{
				return RelayConverter.ToString(RelayConverter.FromBoolean(false));
			}
			return Resources.Mixed;
		}

		/// <summary>
		/// CreateMask() yields 1, and each CreateMask(previous) doubles it, so index n gives 1
		/// &lt;&lt; n. For example, index 3 steps through 1, 2, 4, 8. The range check stops at
		/// index 31, whose mask is the sign bit.
		/// </summary>
		public static int IndexToMask(int index)
		{
			if (index < 0 || index >= MaxCount)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			int mask = BitVector32.CreateMask();
			for (int i = index; i > 0; i--)
			{
				mask = BitVector32.CreateMask(mask);
			}
			return mask;
		}

		public bool Equals(RelayContactSettings other)
		{
			if (other.Count == Count)
			{
				return other.m_settings.Data == m_settings.Data;
			}
			return false;
		}
	}
}
