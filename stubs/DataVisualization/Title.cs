// Part of the stand-in for the framework's chart assembly (see Chart.cs).
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// A one-line title at the top of the chart, placed left, centre or right by Alignment.
	/// </summary>
	public class Title : ChartNamedElement
	{
		private string m_text;

		public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;

		public string Text
		{
			get { return m_text; }
			set
			{
				m_text = value;
				Chart?.Invalidate();
			}
		}

		internal void Paint(Graphics graphics, RectangleF rectangle, Font font)
		{
			const ContentAlignment Left = ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft;
			const ContentAlignment Right = ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight;
			using (var format = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center })
			{
				if ((Alignment & Left) != 0)
					format.Alignment = StringAlignment.Near;
				else if ((Alignment & Right) != 0)
					format.Alignment = StringAlignment.Far;
				graphics.DrawString(Text, font, Brushes.Black, rectangle, format);
			}
		}
	}
}
