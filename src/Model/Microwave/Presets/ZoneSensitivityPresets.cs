/*
 * Holds a sensitivity for each zone length from 1 to 30, read from child elements whose length
 * attribute chooses the slot. Validation after loading requires every slot to be filled with a
 * nonzero value and the values never to decrease as the length grows.
 */
using System;
using System.Xml;

namespace DetectorControlPanel.Model.Microwave.Presets
{
	internal class ZoneSensitivityPresets
	{
		public const int MinimalZoneNumber = 1;
		public const int MaximalZoneNumber = 30;

		private readonly int[] m_zoneSensitivities;

		private ZoneSensitivityPresets()
		{
			m_zoneSensitivities = new int[MaximalZoneNumber];
		}

		public int GetZoneSensitivity(int zoneNumber)
		{
			ValidateZoneNumber(zoneNumber);
			// Zone numbers start at 1, so zone 1 is stored at index 0.
			return m_zoneSensitivities[zoneNumber - 1];
		}

		private static void ValidateZoneNumber(int zoneNumber)
		{
			if ((zoneNumber < MinimalZoneNumber) || (zoneNumber > MaximalZoneNumber))
			{
				var message = string.Format("Zone number must be in range [{0}..{1}]", MinimalZoneNumber, MaximalZoneNumber);
				throw new ArgumentOutOfRangeException("zoneNumber", message);
			}
		}

		public static ZoneSensitivityPresets FromXml(XmlNode root, string detectorModel)
		{
			var presets = new ZoneSensitivityPresets();
			foreach (var item in root.ChildNodes)
			{
				var node = item as XmlElement;
				if (node != null)
				{
					var length = int.Parse(node.Attributes["length"].Value);
					var sensitivity = int.Parse(node.Attributes["sensitivity"].Value);
					// A length outside 1..30 makes the array index throw. A repeated length
					// overwrites the value set earlier.
					presets.m_zoneSensitivities[length - 1] = sensitivity;
				}
			}
			presets.Validate(detectorModel);
			return presets;
		}

		private void Validate(string context)
		{
			int prevSensitivity = 0;
			for (int i = 0; i < MaximalZoneNumber; i++)
			{
				var sensitivity = m_zoneSensitivities[i];
				// Slots the XML does not set stay 0, so this check catches any missing length.
				if (sensitivity == 0)
				{
					throw new PresetValidationException(
						string.Format("[{0}] Sensitivity must be greater than 0", context));
				}
				// For example, the sequence 5, 7, 6 fails at zone length 3. Because the first
				// comparison is against 0, a negative first value also fails.
				if (sensitivity < prevSensitivity)
				{
					throw new PresetValidationException(
						string.Format("[{0}] Incorrect sensitivity '{1}' (at zone length {2})", context, sensitivity, i + 1));
				}
				prevSensitivity = sensitivity;
			}
		}
	}
}
