// Part of the stand-in for the framework's chart assembly (see Chart.cs).
namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// An axis label, spanning FromPosition to ToPosition in axis values.
	/// </summary>
	public class CustomLabel
	{
		public double FromPosition { get; set; }

		public double ToPosition { get; set; }
	}
}
