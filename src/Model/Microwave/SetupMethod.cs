/*
 * Names the four setup-method codes 0 to 3 and maps each one to its localized label. Unknown codes
 * get a plain "Unknown n" text that is not localized.
 */
namespace DetectorControlPanel.Model.Microwave
{
	internal static class SetupMethod
	{
		public const int Auto = 0;

		public const int Manual = 1;

		public const int Special1 = 2;

		/// <summary>
		/// NoiseImmunityTest checks only the HL threshold for this method.
		/// </summary>
		public const int Special2 = 3;

		public static string ToString(int methodId)
		{
			switch (methodId)
			{
				case Auto: return Properties.Resources.SetupMethodAuto;
				case Manual: return Properties.Resources.SetupMethodManual;
				case Special1: return Properties.Resources.SetupMethodSpecial1;
				case Special2: return Properties.Resources.SetupMethodSpecial2;
				default: return string.Format("Unknown {0}", methodId);
			}
		}
	}
}
