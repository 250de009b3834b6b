/*
 * Maps each sensitivity value to its PL, LL and HL thresholds. The values are read from the child
 * elements of the given node and kept sorted by sensitivity. FromXml fills the table and then
 * checks that no threshold grows as sensitivity grows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace DetectorControlPanel.Model.Microwave.Presets
{
	internal class ThresholdPresets
	{
		private readonly SortedList<int, Thresholds> m_thresholds;

		private ThresholdPresets()
		{
			m_thresholds = new SortedList<int, Thresholds>();
		}

		public Thresholds GetThresholds(int sensitivity)
		{
			// An unknown sensitivity throws KeyNotFoundException. SensitivityPresets relies on
			// this to detect missing entries.
			return m_thresholds[sensitivity];
		}

		public int[] Sensitivities => m_thresholds.Keys.ToArray();

		/// <summary>
		/// Picks the stored sensitivity closest to the raw value. Because the comparison is strict,
		/// a tie goes to the lower key. For example, with keys 10 and 20, a raw value of 15 gives
		/// 10 at index 0. An empty table returns the raw value with index 0.
		/// </summary>
		public void GetNearestSensitivity(int rawSensitivity, out int sensitivity, out int sensitivityIndex)
		{
			sensitivity = rawSensitivity;
			sensitivityIndex = 0;
			int prevDiff = int.MaxValue;
			var sensitivities = Sensitivities;
			for (int index = 0; index < sensitivities.Length; index++)
			{
				var s = sensitivities[index];
				var diff = System.Math.Abs(rawSensitivity - s);
				if (diff < prevDiff)
				{
					prevDiff = diff;
					sensitivity = s;
					sensitivityIndex = index;
				}
			}
		}

		public static ThresholdPresets FromXml(XmlNode root, string detectorModel)
		{
			var presets = new ThresholdPresets();
			foreach (var item in root.ChildNodes)
			{
				var node = item as XmlElement;
				if (node != null)
				{
					var sensitivity = int.Parse(node.Attributes["sensitivity"].Value);
					var PL = int.Parse(node.Attributes["PL"].Value);
					var LL = int.Parse(node.Attributes["LL"].Value);
					var HL = int.Parse(node.Attributes["HL"].Value);
					// A repeated sensitivity value makes SortedList.Add throw.
					presets.m_thresholds.Add(sensitivity, new Thresholds(PL, LL, HL));
				}
			}
			presets.Validate(detectorModel);
			return presets;
		}

		private void Validate(string context)
		{
			Thresholds prevThresholds = null;

			foreach (var sensitivity in m_thresholds.Keys)
			{
				var thresholds = m_thresholds[sensitivity];
				if (prevThresholds != null)
				{
					// Keys come in ascending order, so each step may keep or lower a threshold but
					// never raise it. For example, HL 40 at sensitivity 5 followed by HL 45 at
					// sensitivity 10 fails.
					if ((prevThresholds.HL < thresholds.HL)
					|| (prevThresholds.LL < thresholds.LL)
					|| (prevThresholds.PL < thresholds.PL))
					{
						throw new PresetValidationException(
							string.Format("[{0}] Incorrect thresholds for sensitivity: {1}", context, sensitivity));
					}
				}

				prevThresholds = thresholds;
			}
		}
	}
}
