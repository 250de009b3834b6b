/*
 * Holds the outcome of one noise-immunity run: a pass flag, a text, the setup method and, when
 * given, the failed limits keyed by threshold name such as "HL". The three-argument constructor
 * leaves the limit map null, which HasFailedLimits and TryGetFailedLimit treat like an empty map.
 */
using System.Collections.Generic;

namespace DetectorControlPanel.Model.Microwave
{
	internal class NoiseImmunityTestResults
	{
		private readonly bool m_succeeded;
		private readonly string m_description;
		private readonly Dictionary<string, int> m_failedLimits;
		private readonly int m_setupMethod;

		public NoiseImmunityTestResults(bool succeeded, string description, int setupMethod, Dictionary<string, int> failedLimits)
		{
			m_succeeded = succeeded;
			m_description = description;
			m_setupMethod = setupMethod;
			// The dictionary is stored as the caller's reference, not copied.
			m_failedLimits = failedLimits;
		}

		public NoiseImmunityTestResults(bool succeeded, string description, int setupMethod)
		{
			m_succeeded = succeeded;
			m_description = description;
			m_setupMethod = setupMethod;
			m_failedLimits = null;
		}

		public bool Succeeded => m_succeeded;

		public string Description => m_description;

		public int SetupMethod => m_setupMethod;

		public bool HasFailedLimits => (m_failedLimits != null && m_failedLimits.Count > 0);

		public bool TryGetFailedLimit(string thresholdName, out int limit)
		{
			if (m_failedLimits == null)
			{
				limit = 0;
				return false;
			}

			return m_failedLimits.TryGetValue(thresholdName, out limit);
		}
	}
}
