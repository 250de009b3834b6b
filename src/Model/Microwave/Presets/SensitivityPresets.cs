/*
 * Builds one detector model's preset bundle from an XML element: the model name from its type
 * attribute, zone sensitivities from Zones, the limit factors, and thresholds from
 * SensitivityThresholds. The constructor is private, so FromXml is the only way to create one.
 * FromXml validates the bundle before returning it, so every instance it hands out has thresholds
 * for the sensitivity of each zone length from 1 to 30.
 */
using System.Xml;

namespace DetectorControlPanel.Model.Microwave.Presets
{
	internal class SensitivityPresets
	{
		private readonly string m_detectorModelName;
		private readonly ZoneSensitivityPresets m_zoneSensitivityPresets;
		private readonly ThresholdLimitFactors m_thresholdLimitFactors;
		private readonly ThresholdPresets m_thresholdPresets;

		private SensitivityPresets(
			string modelName, ZoneSensitivityPresets zonePresets, ThresholdLimitFactors thresholdLimitFactors, ThresholdPresets thresholdPresets)
		{
			m_detectorModelName = modelName;
			m_zoneSensitivityPresets = zonePresets;
			m_thresholdLimitFactors = thresholdLimitFactors;
			m_thresholdPresets = thresholdPresets;
		}

		public string DetectorModelName => m_detectorModelName;

		public ZoneSensitivityPresets ZoneSensitivities => m_zoneSensitivityPresets;

		public ThresholdLimitFactors LimitFactors => m_thresholdLimitFactors;

		public ThresholdPresets Thresholds => m_thresholdPresets;

		public static SensitivityPresets FromXml(XmlNode detectorNode)
		{
			var detectorModelName = detectorNode.Attributes["type"].Value;
			var zonePresets = ZoneSensitivityPresets.FromXml(detectorNode.SelectSingleNode("Zones"), detectorModelName);
			var thresholdLimitFactors = ThresholdLimitFactors.FromXml(detectorNode);
			var thresholdPresets = ThresholdPresets.FromXml(detectorNode.SelectSingleNode("SensitivityThresholds"), detectorModelName);
			var presets = new SensitivityPresets(detectorModelName, zonePresets, thresholdLimitFactors, thresholdPresets);
			presets.Validate();
			return presets;
		}

		/// <summary>
		/// Cross-checks the two tables. For each zone the zone's sensitivity must be a key in the
		/// threshold table. A failed lookup becomes a PresetValidationException that names the
		/// model and the sensitivity.
		/// </summary>
		private void Validate()
		{
			for (int i = ZoneSensitivityPresets.MinimalZoneNumber; i <= ZoneSensitivityPresets.MaximalZoneNumber; i++)
			{
				var sensitivity = m_zoneSensitivityPresets.GetZoneSensitivity(i);
				try
				{
					// The result is discarded, because only the lookup's success matters here.
					m_thresholdPresets.GetThresholds(sensitivity);
				}
				catch (System.Collections.Generic.KeyNotFoundException)
				{
					throw new PresetValidationException(string.Format("[{0}] Missing thresholds for sensitivity: {1})", m_detectorModelName, sensitivity));
				}
			}
		}
	}
}
