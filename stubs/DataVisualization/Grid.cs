// Part of the stand-in for the framework's chart assembly (see Chart.cs).
namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// Grid lines of an axis; not drawn.
	/// </summary>
	public class Grid
	{
		public bool Enabled { get; set; } = true;
	}
}
