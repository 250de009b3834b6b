/*
 * Maps the unit codes 1 to 8 to the labels 1A to 4A and 1B to 4B. An unknown code gets an "Unknown
 * ID" text instead of an error. GetValues copies the codes into a new array.
 */
using System.Collections.Generic;

namespace DetectorControlPanel.Model.Microwave
{
	internal static class UnitId
	{
		private static readonly Dictionary<int, string> m_unitIDs
			= new Dictionary<int, string>
				{
					{1, "1A" },
					{2, "2A" },
					{3, "3A" },
					{4, "4A" },
					{5, "1B" },
					{6, "2B" },
					{7, "3B" },
					{8, "4B" }
				};

		public static string GetDescription(int id)
		{
			string description;
			if (!m_unitIDs.TryGetValue(id, out description))
			{
				description = string.Format("Unknown ID: {0}", id);
			}
			return description;
		}

		public static bool IsValidId(int id)
		{
			return m_unitIDs.ContainsKey(id);
		}

		public static int[] GetValues()
		{
			var result = new int[m_unitIDs.Count];

			m_unitIDs.Keys.CopyTo(result, 0);

			return result;
		}
	}
}
