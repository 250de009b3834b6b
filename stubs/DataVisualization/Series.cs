// Part of the stand-in for the framework's chart assembly (see Chart.cs).
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// A column series. Point i stands at X = i + 1 and rises from the plot's bottom to its Y
	/// value, cut at the top of the plot. Columns are 0.8 wide in axis units, or as many pixels
	/// as the custom property "PixelPointWidth" says.
	/// </summary>
	public class Series : ChartNamedElement
	{
		private readonly Dictionary<string, string> m_customProperties = new Dictionary<string, string>();

		public Series()
		{
			Points = new DataPointCollection(this);
		}

		/// <summary>
		/// Name of the chart area the series is drawn in.
		/// </summary>
		public string ChartArea { get; set; }

		public DataPointCollection Points { get; }

		public Color Color { get; set; }

		public Color BorderColor { get; set; }

		/// <summary>
		/// Custom property by name; null when not set.
		/// </summary>
		public string this[string name]
		{
			get
			{
				m_customProperties.TryGetValue(name, out string value);
				return value;
			}
			set { m_customProperties[name] = value; }
		}

		internal void Paint(ChartGraphics chartGraphics, ChartArea area)
		{
			RectangleF plot = area.GetInnerPlotRectangle();
			float top = chartGraphics.GetAbsolutePoint(new PointF(0, plot.Top)).Y;
			float bottom = chartGraphics.GetAbsolutePoint(new PointF(0, plot.Bottom)).Y;
			string pixelPointWidth = this["PixelPointWidth"];
			using (Brush brush = new SolidBrush(Color))
			using (Pen pen = new Pen(BorderColor))
			{
				for (int i = 0; i < Points.Count; i++)
				{
					float left = chartGraphics.GetAbsolutePoint(new PointF(area.AxisX.GetPosition(i + 1 - 0.4), 0)).X;
					float right = chartGraphics.GetAbsolutePoint(new PointF(area.AxisX.GetPosition(i + 1 + 0.4), 0)).X;
					if (pixelPointWidth != null)
					{
						float centre = (left + right) / 2;
						float width = float.Parse(pixelPointWidth, CultureInfo.InvariantCulture);
						left = centre - width / 2;
						right = centre + width / 2;
					}

					float y = chartGraphics.GetAbsolutePoint(new PointF(0, area.AxisY.GetPosition(Points[i].YValues[0]))).Y;
					RectangleF column = RectangleF.FromLTRB(left, Math.Max(y, top), right, bottom);
					chartGraphics.Graphics.FillRectangle(brush, column);
					chartGraphics.Graphics.DrawRectangle(pen, column.X, column.Y, column.Width, column.Height);
				}
			}
		}
	}
}
