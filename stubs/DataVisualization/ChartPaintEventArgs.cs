// Part of the stand-in for the framework's chart assembly (see Chart.cs).
namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// Arguments of the paint hooks: the element being painted and the graphics to paint with.
	/// </summary>
	public class ChartPaintEventArgs : EventArgs
	{
		internal ChartPaintEventArgs(object chartElement, ChartGraphics chartGraphics)
		{
			ChartElement = chartElement;
			ChartGraphics = chartGraphics;
		}

		public object ChartElement { get; }

		public ChartGraphics ChartGraphics { get; }
	}
}
