// Part of the stand-in for the framework's chart assembly (see Chart.cs).
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// The graphics a chart paints with, and the conversions between axis values, positions
	/// relative to the chart (percentages) and pixels.
	/// </summary>
	public class ChartGraphics
	{
		private readonly Chart m_chart;

		internal ChartGraphics(Chart chart, Graphics graphics)
		{
			m_chart = chart;
			Graphics = graphics;
		}

		public Graphics Graphics { get; }

		/// <summary>
		/// The position of an axis value, in percentages of the chart.
		/// </summary>
		public double GetPositionFromAxis(string chartAreaName, AxisName axis, double axisValue)
		{
			ChartArea area = m_chart.ChartAreas[chartAreaName];
			return (axis == AxisName.X ? area.AxisX : area.AxisY).GetPosition(axisValue);
		}

		/// <summary>
		/// Pixels of a point given in percentages of the chart.
		/// </summary>
		public PointF GetAbsolutePoint(PointF point)
		{
			return new PointF(point.X * m_chart.ClientSize.Width / 100, point.Y * m_chart.ClientSize.Height / 100);
		}
	}
}
