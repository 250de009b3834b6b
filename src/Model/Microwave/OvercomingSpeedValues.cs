/*
 * Supplies two fixed lists of four speed values each. Every read returns a new array, so a caller
 * may change the result freely.
 */
namespace DetectorControlPanel.Model.Microwave
{
	internal static class OvercomingSpeedValues
	{
		public static double[] Minimal
		{
			get
			{
				return new double[]
					{
						0.1,
						0.2,
						0.3,
						0.4
					};
			}
		}

		public static double[] Maximal
		{
			get
			{
				return new double[]
					{
						2,
						4,
						6,
						8
					};
			}
		}
	}
}
