// Part of the stand-in for the framework's chart assembly (see Chart.cs).
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// A plotting area with its two axes. The chart sets Position and InnerPlotPosition when it
	/// lays the area out.
	/// </summary>
	public class ChartArea : ChartNamedElement
	{
		public ChartArea()
		{
			AxisX = new Axis(this, AxisName.X);
			AxisY = new Axis(this, AxisName.Y);
		}

		public Axis AxisX { get; }

		public Axis AxisY { get; }

		/// <summary>
		/// Percentages of the chart's client area.
		/// </summary>
		public ElementPosition Position { get; } = new ElementPosition();

		/// <summary>
		/// Percentages of the area given by Position.
		/// </summary>
		public ElementPosition InnerPlotPosition { get; } = new ElementPosition();

		/// <summary>
		/// The plot in percentages of the chart's client area.
		/// </summary>
		internal RectangleF GetInnerPlotRectangle()
		{
			RectangleF area = Position.ToRectangleF();
			RectangleF inner = InnerPlotPosition.ToRectangleF();
			return new RectangleF(area.X + area.Width * inner.X / 100, area.Y + area.Height * inner.Y / 100,
				area.Width * inner.Width / 100, area.Height * inner.Height / 100);
		}
	}
}
