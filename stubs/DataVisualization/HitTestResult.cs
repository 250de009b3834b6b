// Part of the stand-in for the framework's chart assembly (see Chart.cs).
namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// What Chart.HitTest found: for an axis label, the axis and the CustomLabel.
	/// </summary>
	public class HitTestResult
	{
		public ChartElementType ChartElementType { get; set; }

		public Axis Axis { get; set; }

		public object Object { get; set; }
	}
}
