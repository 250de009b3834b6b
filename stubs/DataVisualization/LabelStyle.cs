// Part of the stand-in for the framework's chart assembly (see Chart.cs).
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// Axis label settings. Interval is the width of each label; 0 counts as 1.
	/// </summary>
	public class LabelStyle
	{
		public double Interval { get; set; }

		public Font Font { get; } = Control.DefaultFont;

		public Color ForeColor { get; set; } = Color.Black;
	}
}
