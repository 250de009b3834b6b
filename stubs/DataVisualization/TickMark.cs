// Part of the stand-in for the framework's chart assembly (see Chart.cs).
namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// Tick marks of an axis; not drawn.
	/// </summary>
	public class TickMark
	{
		public TickMarkStyle TickMarkStyle { get; set; } = TickMarkStyle.OutsideArea;
	}
}
