// Part of the stand-in for the framework's chart assembly (see Chart.cs).
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// An axis of a chart area. There is no automatic scaling: the range is 0 to 100 until
	/// Minimum and Maximum are set. The line, grids and tick marks are not drawn.
	/// </summary>
	public class Axis
	{
		private readonly ChartArea m_area;
		private readonly AxisName m_name;
		private double m_maximum = 100;

		internal Axis(ChartArea area, AxisName name)
		{
			m_area = area;
			m_name = name;
		}

		public double Minimum { get; set; }

		public double Maximum
		{
			get { return m_maximum; }
			set
			{
				m_maximum = value;
				m_area.Chart?.Invalidate();
			}
		}

		public AxisEnabled Enabled { get; set; }

		public Color LineColor { get; set; } = Color.Black;

		public Grid MajorGrid { get; } = new Grid();

		public Grid MinorGrid { get; } = new Grid();

		public TickMark MajorTickMark { get; } = new TickMark();

		public TickMark MinorTickMark { get; } = new TickMark();

		public LabelStyle LabelStyle { get; } = new LabelStyle();

		/// <summary>
		/// The position of an axis value in percentages of the chart: X grows to the right across
		/// the plot, Y upwards from its bottom.
		/// </summary>
		internal float GetPosition(double value)
		{
			RectangleF plot = m_area.GetInnerPlotRectangle();
			double fraction = (value - Minimum) / (Maximum - Minimum);
			if (m_name == AxisName.X)
				return (float)(plot.X + fraction * plot.Width);
			return (float)(plot.Bottom - fraction * plot.Height);
		}
	}
}
