/*
 * Collects a contact kind for each relay in a 32-bit vector, one bit per relay index, where a set
 * bit means normally opened. The result is frozen into a RelayContactSettings value.
 */
using System;
using System.Collections.Specialized;
namespace DetectorControlPanel.Model.Relays
{
	internal class RelayContactSettingBuilder
	{
		private BitVector32 m_settings;

		private readonly int m_count;

		public RelayContactSettingBuilder(int relayCount)
		{
			// Each relay needs its own bit in the 32-bit vector, so counts above 32 are rejected
			// here. Negative counts are not checked.
			if (relayCount > RelayContactSettings.MaxCount)
			{
				throw new ArgumentException("Invalid relay count", "relayCount");
			}
			m_settings = default(BitVector32);
			m_count = relayCount;
		}

		public void SetContact(int relayIndex, RelayContacts contacts)
		{
			// IndexToMask accepts any index from 0 to 31 and does not check it against the relay
			// count.
			m_settings[RelayContactSettings.IndexToMask(relayIndex)] = RelayConverter.ToBoolean(contacts);
		}

		public void SetAllContacts(RelayContacts contacts)
		{
			bool value = RelayConverter.ToBoolean(contacts);
			for (int relayIndex = 0; relayIndex < m_count; relayIndex++)
			{
				int mask = RelayContactSettings.IndexToMask(relayIndex);
				m_settings[mask] = value;
			}
		}

		public RelayContactSettings GetSettings()
		{
			// BitVector32 is a value type, so later calls on this builder do not change settings
			// that were already returned.
			return new RelayContactSettings(m_count, m_settings);
		}
	}
}
