// Part of the stand-in for the framework's chart assembly (see Chart.cs).
namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// A point of a series, with one Y value.
	/// </summary>
	public class DataPoint
	{
		internal DataPoint(double yValue)
		{
			YValues = new[] { yValue };
		}

		public double[] YValues { get; }
	}
}
