/*
 * Immutable preset for one kind of fence action, built from five integer attributes of an XML
 * element. FenceType reads one for its Overcome child and one for its Destruction child.
 * FenceTypeUtilities copies the values into detector parameters. Duration becomes the overcoming
 * time, action number and action time are packed into an ActionSeries, and hardness and threshold
 * go to their band parameters.
 */
using System.Globalization;
using System.Xml;
namespace DetectorControlPanel.Model.Triboelectric.Presets
{
	internal class ActionType
	{
		private readonly int m_duration;

		private readonly int m_actionTime;

		private readonly int m_actionNumber;

		private readonly int m_hardness;

		private readonly int m_threshold;

		private ActionType(int duration, int actionTime, int actionNumber, int hardness, int threshold)
		{
			m_duration = duration;
			m_actionTime = actionTime;
			m_actionNumber = actionNumber;
			m_hardness = hardness;
			m_threshold = threshold;
		}

		public int Duration
		{
			get
			{
				return m_duration;
			}
		}

		public int ActionTime
		{
			get
			{
				return m_actionTime;
			}
		}

		public int ActionNumber
		{
			get
			{
				return m_actionNumber;
			}
		}

		public int Hardness
		{
			get
			{
				return m_hardness;
			}
		}

		public int Threshold
		{
			get
			{
				return m_threshold;
			}
		}

		public static ActionType FromXml(XmlNode node)
		{
			// Attributes are parsed with the invariant culture, so reading the file does not
			// depend on the UI locale. A non-integer value throws FormatException.
			int duration = int.Parse(node.Attributes["Duration"].Value, CultureInfo.InvariantCulture);
			int actionTime = int.Parse(node.Attributes["ActionTime"].Value, CultureInfo.InvariantCulture);
			int actionNumber = int.Parse(node.Attributes["ActionNumber"].Value, CultureInfo.InvariantCulture);
			// The XML attribute is named FenceHardness, although the property is Hardness.
			int hardness = int.Parse(node.Attributes["FenceHardness"].Value, CultureInfo.InvariantCulture);
			int threshold = int.Parse(node.Attributes["Threshold"].Value, CultureInfo.InvariantCulture);
			return new ActionType(duration, actionTime, actionNumber, hardness, threshold);
		}
	}
}
