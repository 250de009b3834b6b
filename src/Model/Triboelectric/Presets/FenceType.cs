/*
 * Immutable fence-type preset read from an XML element. It holds a name, a numeric id used as the
 * preset key, a gain, and two ActionType values read from the Overcome and Destruction child
 * elements.
 */
using System.Globalization;
using System.Xml;
namespace DetectorControlPanel.Model.Triboelectric.Presets
{
	internal class FenceType
	{
		private FenceType(string name, int fenceTypeId, int gain, ActionType overcome, ActionType destruction)
		{
			Name = name;
			FenceTypeId = fenceTypeId;
			Gain = gain;
			Overcome = overcome;
			Desctruction = destruction;
		}

		public string Name { get; }

		public int FenceTypeId { get; }

		public int Gain { get; }

		public ActionType Overcome { get; }

		public ActionType Desctruction { get; }

		public static FenceType FromXml(XmlNode node)
		{
			string name = node.Attributes["Name"].Value;
			int fenceTypeId = int.Parse(node.Attributes["Id"].Value, CultureInfo.InvariantCulture);
			int gain = int.Parse(node.Attributes["Gain"].Value, CultureInfo.InvariantCulture);
			// SelectSingleNode takes the first child element with that name. If there is none,
			// null is passed to ActionType.FromXml, which then fails when it reads the attributes.
			ActionType overcome = ActionType.FromXml(node.SelectSingleNode("Overcome"));
			ActionType destruction = ActionType.FromXml(node.SelectSingleNode("Destruction"));
			return new FenceType(name, fenceTypeId, gain, overcome, destruction);
		}
	}
}
