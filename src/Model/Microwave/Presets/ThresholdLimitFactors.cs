/*
 * Holds the three factors that turn measured signal extremes into PL, LL and HL limits, read from
 * the ThresholdLimitFactors child element. Values are parsed with the invariant culture, so "1.5"
 * reads the same under any UI culture, including ones that use a comma as the decimal separator.
 */
using System.Globalization;
using System.Xml;

namespace DetectorControlPanel.Model.Microwave.Presets
{
	internal class ThresholdLimitFactors
	{
		public ThresholdLimitFactors(double kpl, double kll, double khl)
		{
			KPL = kpl;
			KLL = kll;
			KHL = khl;
		}

		public double KPL { get; }
		public double KLL { get; }
		public double KHL { get; }

		public static ThresholdLimitFactors FromXml(XmlNode root)
		{
			var factors = root.SelectSingleNode("ThresholdLimitFactors") as XmlElement;
			double kpl = double.Parse(factors.Attributes["KPL"].Value, CultureInfo.InvariantCulture);
			double kll = double.Parse(factors.Attributes["KLL"].Value, CultureInfo.InvariantCulture);
			double khl = double.Parse(factors.Attributes["KHL"].Value, CultureInfo.InvariantCulture);
			return new ThresholdLimitFactors(kpl, kll, khl);
		}
	}
}
