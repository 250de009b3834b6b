// Part of the stand-in for the framework's chart assembly (see Chart.cs).
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// A position in percentages, as the chart last laid it out.
	/// </summary>
	public class ElementPosition
	{
		internal RectangleF Rectangle { get; set; }

		public RectangleF ToRectangleF()
		{
			return Rectangle;
		}
	}
}
