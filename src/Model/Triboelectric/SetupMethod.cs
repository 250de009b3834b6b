/*
 * Names the three setup-method ids (auto 0, manual 1, special 2) and turns an id into localized
 * text.
 */
namespace DetectorControlPanel.Model.Triboelectric
{
	internal static class SetupMethod
	{
		public const int Auto = 0;

		public const int Manual = 1;

		public const int Special = 2;

		public static string ToString(int methodId)
		{
			switch (methodId)
			{
			case Auto:
				return Properties.Resources.SetupMethodAuto;
			case Manual:
				return Properties.Resources.SetupMethodManual;
			case Special:
				return Properties.Resources.SetupMethodSpecial;
			default:
				// Any other id shows as "Unknown" followed by the number, and this text is not
				// localized.
				return string.Format("Unknown {0}", methodId);
			}
		}
	}
}
