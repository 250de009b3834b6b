/*
 * Maps relay contact kinds to and from the single bit stored per relay (true means normally
 * opened) and to localized text. ToBoolean is an extension method.
 */
using DetectorControlPanel.Properties;
namespace DetectorControlPanel.Model.Relays
{
	internal static class RelayConverter
	{
		public static string ToString(RelayContacts contacts)
		{
			switch (contacts)
			{
			case RelayContacts.NormallyClosed:
				return Resources.NC_contacts;
			case RelayContacts.NormallyOpened:
				return Resources.NO_contacts;
			// Any other value, such as an undefined enum value, shows the N/A text.
			default:
				return Resources.NA;
			}
		}

		public static RelayContacts FromBoolean(bool value)
		{
			if (value)
			{
				return RelayContacts.NormallyOpened;
			}
			return RelayContacts.NormallyClosed;
		}

		public static bool ToBoolean(this RelayContacts contacts)
		{
			// Every kind other than NormallyOpened becomes false and therefore reads back as
			// NormallyClosed.
			return contacts == RelayContacts.NormallyOpened;
		}
	}
}
