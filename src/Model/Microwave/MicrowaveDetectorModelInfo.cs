/*
 * Decodes the microwave model code into an antenna type and a zone length, and turns them into a
 * display name, an antenna label and a sensitivity preset set. FromPacketData splits the code.
 * Bits 4 to 6 give the raw antenna type, and the low four bits select the zone length from a
 * table. The raw antenna value is stored and mapped to an antenna id on each read, and that id
 * chooses both the label and the key into the preset collection.
 */
using System;
using System.Globalization;
using DetectorControlPanel.Globalization;
using DetectorControlPanel.Model.Microwave.Presets;
namespace DetectorControlPanel.Model.Microwave
{
	internal sealed class MicrowaveDetectorModelInfo : DetectorModelInfo
	{
		private readonly int m_rawAntennaType;

		private readonly SensitivityPresetsCollection m_presetsCollection;

		public MicrowaveDetectorModelInfo(int rawAntennaType, int zoneLength, SensitivityPresetsCollection presets)
			: base(OperatingTypeId.Microwave)
		{
			m_rawAntennaType = rawAntennaType;
			ZoneLength = zoneLength;
			m_presetsCollection = presets;
		}

		public override string ModelName
		{
			get
			{
				return GetModelName();
			}
		}

		public MicrowaveAntennaId AntennaId
		{
			get
			{
				return GetAntennaTypeFromPacketData(m_rawAntennaType);
			}
		}

		public string Antenna
		{
			get
			{
				return GetAntennaName(AntennaId);
			}
		}

		public int ZoneLength { get; }

		public SensitivityPresets SensitivityPresets
		{
			get
			{
				// Any failure of the lookup is written to the console and turns into null, so
				// callers must handle a null preset set, for example for an unknown antenna.
				SensitivityPresets result = null;
				try
				{
					result = GetSensitivityPresets();
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex);
				}
				return result;
			}
		}

		private string GetAntennaName(MicrowaveAntennaId antennaId)
		{
			switch (antennaId)
			{
			case MicrowaveAntennaId.Type008:
				return "0.8";
			case MicrowaveAntennaId.Type024:
				return "2.4";
			case MicrowaveAntennaId.Type100:
				return "10";
			case MicrowaveAntennaId.Type240:
			case MicrowaveAntennaId.Type240v2:
				return "24";
			// Unknown and any other id show as "???". That text also appears in the exception
			// message of GetSensitivityPresets.
			default:
				return "???";
			}
		}

		private SensitivityPresets GetSensitivityPresets()
		{
			string presetsKey;
			switch (AntennaId)
			{
			case MicrowaveAntennaId.Type008:
			case MicrowaveAntennaId.Type024:
				presetsKey = "Type1";
				break;
			case MicrowaveAntennaId.Type100:
				presetsKey = "Type10";
				break;
			case MicrowaveAntennaId.Type240:
			case MicrowaveAntennaId.Type240v2:
				presetsKey = "Type24";
				break;
			default:
				// An unmapped antenna id throws here; the SensitivityPresets getter catches the
				// exception and returns null.
				throw new NotSupportedException(string.Format("Unknown antenna: '{0}'", Antenna));
			}
			return m_presetsCollection[presetsKey];
		}

		public static MicrowaveDetectorModelInfo FromPacketData(int rawData, SensitivityPresetsCollection presets)
		{
			int antennaType = GetRawAntennaTypeFromPacketData(rawData);
			int zoneLength = GetZoneLengthFromPacket(rawData);
			return new MicrowaveDetectorModelInfo(antennaType, zoneLength, presets);
		}

		private static int GetRawAntennaTypeFromPacketData(int rawData)
		{
			// Reads bits 4 to 6. For example, code 0x34 (52) gives (52 >> 4) & 7 = 3, which maps
			// to Type100.
			return (rawData >> 4) & 7;
		}

		private static MicrowaveAntennaId GetAntennaTypeFromPacketData(int rawAntennaType)
		{
			switch (rawAntennaType)
			{
			case 0:
				return MicrowaveAntennaId.Type008;
			case 1:
				return MicrowaveAntennaId.Type024;
			case 3:
				return MicrowaveAntennaId.Type100;
			case 4:
				return MicrowaveAntennaId.Type240;
			case 5:
				return MicrowaveAntennaId.Type240v2;
			// Raw values 2, 6 and 7 have no antenna and fall through to Unknown.
			default:
				return MicrowaveAntennaId.Unknown;
			}
		}

		private static int GetZoneLengthFromPacket(int rawData)
		{
			// The low nibble indexes the zone-length table, and 13 to 15 give -1. For example,
			// code 0x34 has nibble 4, giving zone length 100.
			switch (rawData & 0xF)
			{
			case 0:
				return 10;
			case 1:
				return 20;
			case 2:
				return 30;
			case 3:
				return 50;
			case 4:
				return 100;
			case 5:
				return 150;
			case 6:
				return 200;
			case 7:
				return 250;
			case 8:
				return 300;
			case 9:
				return 350;
			case 10:
				return 400;
			case 11:
				return 450;
			case 12:
				return 500;
			default:
				return -1;
			}
		}

		private string GetModelName()
		{
			// The prefix follows the loaded culture, while the zone length is formatted with the
			// invariant culture. Code 0x34 yields "Gran-100 (10)" outside Cyrillic cultures.
			string gran = (CultureManager.IsCyrillicCultureSelectedAndLoaded() ? "Грань" : "Gran");
			return string.Format("{0}-{1} ({2})", gran, ZoneLength.ToString(CultureInfo.InvariantCulture), GetAntennaName(AntennaId));
		}
	}
}
