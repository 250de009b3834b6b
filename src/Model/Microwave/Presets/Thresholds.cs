/*
 * Holds one set of PL, LL and HL threshold values, fixed when the object is created.
 */
namespace DetectorControlPanel.Model.Microwave.Presets
{
	internal class Thresholds
	{
		private readonly int m_PL;
		private readonly int m_LL;
		private readonly int m_HL;

		public Thresholds(int pl, int ll, int hl)
		{
			m_PL = pl;
			m_LL = ll;
			m_HL = hl;
		}

		public int PL => m_PL;

		public int LL => m_LL;

		public int HL => m_HL;
	}
}
