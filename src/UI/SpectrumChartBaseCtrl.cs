/*
 * Shows a per-channel spectrum: a "MaxLevel" column series bound to an array of peak values, a
 * frame around each channel column, labels drawn by hand under the X axis, and a short filled
 * marker at each channel's current level. Callers run Init once with the channel count. They then
 * copy fresh data in with SetMaxLevels and SetCurrentLevels, and call UpdateLevelBinding to push
 * the peaks into the series; current levels are only read while painting. Zoom divides the Y axis
 * maximum by a factor from 1 to 20, which is kept in application settings and shown in a title.
 * Subclasses decide label text, label selection and which levels count as valid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DetectorControlPanel.Properties;
using Series = System.Windows.Forms.DataVisualization.Charting.Series;

namespace DetectorControlPanel.UI
{
	class SpectrumChartBaseCtrl : Chart
	{
		// variables
		private ushort[] m_currentLevels;
		/// <summary>
		/// DataBindY copies these values into series points, so changes made by SetMaxLevels or
		/// ClearAllLevels appear only after UpdateLevelBinding rebinds them.
		/// </summary>
		private ushort[] m_maxLevels;

		// constants
		private const int DeltaSpacing = 3;                         // vert line spacing between interval levels
		/// <summary>
		/// Height in pixels of the current-level marker, which hangs below its level's Y position.
		/// </summary>
		private const int LevelLineHeight = 2;						// height of level lines
		/// <summary>
		/// Y axis maximum at zoom 1; at zoom 5 the axis ends at 65535 / 5 = 13107.
		/// </summary>
		private const int MaxLevel = ushort.MaxValue;				// max level of adc sample

		// zooming
		private const int MinZoomFactor = 1;
		private const int MaxZoomFactor = 20;
		private const int DefaultZoomFactor = 5;
		/// <summary>
		/// Kept within MinZoomFactor..MaxZoomFactor by ZoomIn, ZoomOut and GetZoomFromSettings.
		/// </summary>
		private int m_zoomFactor;
		private Title m_titleZoom;
		public event EventHandler ZoomFactorChanged;

		// clicks on labels
		public event EventHandler<ChartLabelClickedEventArgs> LabelClickedOnAxisX;

		/// <summary>
		/// Init must run before any level is set, cleared or painted, because the level arrays stay
		/// null until then.
		/// </summary>
		public SpectrumChartBaseCtrl()
		{
			// empty
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CanClickLabels { get; set; }

		public void Init(int dataSize)
		{
			// arrays
			m_currentLevels = new ushort[dataSize];
			m_maxLevels = new ushort[dataSize];

			// x axis
			ChartAreas[0].AxisX.Minimum = 0;
			// Columns sit at X = 1..dataSize, as the paint code's i + 1 shows, so the extra unit
			// at each end leaves half a column of margin.
			ChartAreas[0].AxisX.Maximum = dataSize + 1;
			ChartAreas[0].AxisX.LineColor = Color.Empty;
			ChartAreas[0].AxisX.MajorGrid.Enabled = false;
			ChartAreas[0].AxisX.MinorGrid.Enabled = false;
			ChartAreas[0].AxisX.LabelStyle.Interval = 1;
			ChartAreas[0].AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.None;
			ChartAreas[0].AxisX.MinorTickMark.TickMarkStyle = TickMarkStyle.None;

			// y axis
			ChartAreas[0].AxisY.Enabled = AxisEnabled.False;
			ChartAreas[0].AxisY.Maximum = MaxLevel;

			// initialize zooming
			{
				// The title must exist before ZoomFactor is assigned below, because the setter
				// writes the zoom text into it.
				m_titleZoom = new Title();
				m_titleZoom.Alignment = ContentAlignment.TopCenter;
				m_titleZoom.Name = "Zoom";
				m_titleZoom.Text = string.Empty;
				Titles.Add(m_titleZoom);

				// attach max levels data
				Series["MaxLevel"].Points.DataBindY(new[] { m_maxLevels });
				// The frame pen in PaintFrames takes this BorderColor, so frames and max-level
				// bars share one colour.
				Series["MaxLevel"].Color = UiUtilities.SpectrumMaxLevel;
				Series["MaxLevel"].BorderColor = UiUtilities.SpectrumMaxLevel;

				// update
				ZoomFactor = GetZoomFromSettings();
			}
		}

		public void SetMaxLevels(ushort[] maxLevels)
		{
			// Copies exactly dataSize values, so the source must be at least that long and any
			// extra entries are ignored.
			Array.Copy(maxLevels, m_maxLevels, m_maxLevels.Length);
		}

		public void SetCurrentLevels(ushort[] currentLevels)
		{
			// No rebinding is needed here, because PaintCurrentLevel reads this array directly on
			// each paint.
			Array.Copy(currentLevels, m_currentLevels, m_currentLevels.Length);
		}

		public void ClearAllLevels()
		{
			// A cleared current level of 0 still draws a marker at the bottom unless IsValidLevel
			// rejects 0.
			Array.Clear(m_maxLevels, 0, m_maxLevels.Length);
			Array.Clear(m_currentLevels, 0, m_currentLevels.Length);
		}

		public void UpdateLevelBinding()
		{
			// Suspending updates makes the chart redraw once after the rebind instead of during
			// it.
			ChartAreas.SuspendUpdates();
			Series["MaxLevel"].Points.DataBindY(new[] { m_maxLevels });
			ChartAreas.ResumeUpdates();
		}

		public bool CanZoomIn
		{
			get { return (m_zoomFactor < MaxZoomFactor); }
		}

		public bool CanZoomOut
		{
			get { return (m_zoomFactor > MinZoomFactor); }
		}

		public void ZoomIn()
		{
			if (!CanZoomIn)
				return;

			// Each step goes through the setter, so the scale, the stored setting and the title
			// follow and ZoomFactorChanged fires.
			ZoomFactor++;
		}

		public void ZoomOut()
		{
			if (!CanZoomOut)
				return;

			ZoomFactor--;
		}

		/// <summary>
		/// The setter raises ZoomFactorChanged even when the value is unchanged, including the
		/// first assignment in Init.
		/// </summary>
		private int ZoomFactor
		{
			get { return m_zoomFactor; }

			set
			{
				m_zoomFactor = value;
				UpdateChartScale();
				ZoomFactorChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The base accepts every level; an override returning false hides that channel's
		/// current-level marker.
		/// </summary>
		public virtual bool IsValidLevel(ushort level)
		{
			return true;
		}

		/// <summary>
		/// The id is the 1-based column position, as passed by PaintLabels.
		/// </summary>
		protected virtual string GetLabelTextX(int id)
		{
			return string.Empty;
		}

		protected virtual bool IsLabelSelectedX(int id)
		{
			return false;
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);

			if (!CanClickLabels)
				return;

			// Only a hit on a CustomLabel of the first area's X axis raises the event; other hits
			// are ignored.
			HitTestResult result = HitTest(e.X, e.Y);
			if (result.ChartElementType != ChartElementType.AxisLabels)
				return;
			if (ChartAreas[0].AxisX != result.Axis)
				return;
			if (result.Object is CustomLabel label)
			{
				// use the average as we don't want the centreline (not reliable)
				int index = (int)((label.ToPosition + label.FromPosition) / 2);
				if (LabelClickedOnAxisX != null)
				{
					LabelClickedOnAxisX(this, new ChartLabelClickedEventArgs(index));
				}
			}
		}

		protected override void OnPrePaint(ChartPaintEventArgs e)
		{
			base.OnPrePaint(e);

			if (DesignMode)
				return;

			// Frames are drawn before the series, so the max-level bars cover them; DesignMode is
			// skipped because the level arrays are not set up in the designer.
			if (e.ChartElement is ChartArea)
				PaintFrames(e);
		}

		protected override void OnPostPaint(ChartPaintEventArgs e)
		{
			base.OnPostPaint(e);

			if (DesignMode)
				return;

			if (e.ChartElement is ChartArea)
			{
				// Labels and markers are drawn after the series so they sit on top of the bars.
				PaintLabels(e);
				PaintCurrentLevel(e);
			}
		}

		/// <summary>
		/// For each point of Series[0], the column edges at X = i+1 ± 0.5 are turned from axis
		/// values into relative positions and then into pixels. The frame spans the whole inner
		/// plot height and is DeltaSpacing pixels narrower on each side. For a 40 px column, the
		/// frame and bar are 34 px wide.
		/// </summary>
		private void PaintFrames(ChartPaintEventArgs e)
		{
			ChartArea area = ChartAreas[0];

			// calculate area rectangle
			RectangleF innerRect = InnerPlotPositionClientRectangle(this, area);

			// draw
			using (Pen borderPen = new Pen(Series["MaxLevel"].BorderColor))
			{
				for (int i = 0; i < Series[0].Points.Count; i++)
				{
					// x-pos of bar
					const string areaName = "Levels";
					// Only X is set, because only the horizontal pixel positions are used.
					float xStart = (float)e.ChartGraphics.GetPositionFromAxis(areaName, AxisName.X, i + 1 - 0.5);
					float xEnd = (float)e.ChartGraphics.GetPositionFromAxis(areaName, AxisName.X, i + 1 + 0.5);
					PointF pt1 = PointF.Empty;
					PointF pt2 = PointF.Empty;
					pt1.X = xStart;
					pt2.X = xEnd;
					pt1 = e.ChartGraphics.GetAbsolutePoint(pt1);
					pt2 = e.ChartGraphics.GetAbsolutePoint(pt2);

					// set the series H-size
					Series["MaxLevel"]["PixelPointWidth"] = (pt2.X - pt1.X - DeltaSpacing * 2).ToString(CultureInfo.InvariantCulture);

					// rect
					e.ChartGraphics.Graphics.DrawRectangle(borderPen, pt1.X + DeltaSpacing, innerRect.Y,
						pt2.X - pt1.X - DeltaSpacing * 2, innerRect.Height);
				}
			}
		}

		/// <summary>
		/// Draws a box under the plot for each column, starting half a font height below the plot
		/// and two font heights tall. A selected label swaps fore and back colours and is drawn in
		/// bold.
		/// </summary>
		private void PaintLabels(ChartPaintEventArgs e)
		{
			if (Series[0].Points.Count <= 0)
				return;

			Graphics g = e.ChartGraphics.Graphics;
			ChartArea area = ChartAreas[0];

			// calculate area rectangle
			RectangleF innerRect = InnerPlotPositionClientRectangle(this, area);

			// draw
			StringFormat labelDrawFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
			for (int i = 0, count = Series[0].Points.Count; i < count; i++)
			{
				int id = i + 1;
				bool selected = IsLabelSelectedX(id);
				// Integer font height, so labelHeight / 2 truncates: a height of 13 puts the box 6
				// px below the plot and makes it 26 px tall.
				int labelHeight = area.AxisX.LabelStyle.Font.Height;

				// x-pos of bar
				const string areaName = "Levels";
				float xStart = (float)e.ChartGraphics.GetPositionFromAxis(areaName, AxisName.X, i + 1 - 0.5);
				float xEnd = (float)e.ChartGraphics.GetPositionFromAxis(areaName, AxisName.X, i + 1 + 0.5);
				PointF pt1 = PointF.Empty;
				PointF pt2 = PointF.Empty;
				pt1.X = xStart;
				pt2.X = xEnd;
				pt1 = e.ChartGraphics.GetAbsolutePoint(pt1);
				pt2 = e.ChartGraphics.GetAbsolutePoint(pt2);

				// rect
				RectangleF rectLabel = new RectangleF(pt1.X, innerRect.Bottom + labelHeight / 2, pt2.X - pt1.X, labelHeight * 2);

				// draw
				Color foreColor = area.AxisX.LabelStyle.ForeColor;
				Color backColor = Color.White;
				if (selected)
				{
					Color tmpColor = foreColor;
					foreColor = backColor;
					backColor = tmpColor;
				}
				using (SolidBrush backBrush = new SolidBrush(backColor))
				using (SolidBrush foreBrush = new SolidBrush(foreColor))
				{
					g.FillRectangle(backBrush, rectLabel);
					string labelText = GetLabelTextX(id);
					if (selected)
					{
						using (Font font = new Font(area.AxisX.LabelStyle.Font, FontStyle.Bold))
							g.DrawString(labelText, font, foreBrush, rectLabel, labelDrawFormat);
					}
					else
						g.DrawString(labelText, area.AxisX.LabelStyle.Font, foreBrush, rectLabel, labelDrawFormat);
				}
			}
			labelDrawFormat.Dispose();
		}

		private void PaintCurrentLevel(ChartPaintEventArgs e)
		{
			// Loops over the whole array rather than the series point count.
			for (int i = 0; i < m_currentLevels.Length; i++)
				PaintCurrentLevel(i, m_currentLevels[i], e.ChartGraphics);
		}

		/// <summary>
		/// Skips invalid levels and levels above the zoomed Y maximum, so at zoom 5 a level of
		/// 20000 (above 13107) draws nothing instead of being clipped.
		/// </summary>
		private void PaintCurrentLevel(int index, ushort level, ChartGraphics graphics)
		{
			if (!IsValidLevel(level))
				return;
			if (level > ChartAreas[0].AxisY.Maximum)
				return;

			const string areaName = "Levels";
			// yPos is the top of the marker, and the bar extends LevelLineHeight pixels below it.
			float yPos = (float)graphics.GetPositionFromAxis(areaName, AxisName.Y, level);
			float xStart = (float)graphics.GetPositionFromAxis(areaName, AxisName.X, index + 1 - 0.5);
			float xEnd = (float)graphics.GetPositionFromAxis(areaName, AxisName.X, index + 1 + 0.5);
			PointF pt1 = PointF.Empty;
			PointF pt2 = PointF.Empty;
			pt1.X = xStart;
			pt1.Y = yPos;
			pt2.X = xEnd;
			pt2.Y = yPos;
			pt1 = graphics.GetAbsolutePoint(pt1);
			pt2 = graphics.GetAbsolutePoint(pt2);

			Color currentColor = UiUtilities.SpectrumCurrentLevel;
			// The outline and the fill together give a solid bar of LevelLineHeight with the same
			// side insets as the frame.
			using (Pen currentPen = new Pen(currentColor, 1))
				graphics.Graphics.DrawRectangle(currentPen, pt1.X + DeltaSpacing, pt1.Y, pt2.X - pt1.X - DeltaSpacing * 2, LevelLineHeight);
			using (Brush currentBrush = new SolidBrush(currentColor))
				graphics.Graphics.FillRectangle(currentBrush, pt1.X + DeltaSpacing, pt1.Y, pt2.X - pt1.X - DeltaSpacing * 2, LevelLineHeight);
		}

		private int GetZoomFromSettings()
		{
			int zoomFactor = Properties.Settings.Default.ScanZoom;
			// A stored value outside 1..20, such as 0 or 25, falls back to 5.
			if ((zoomFactor < MinZoomFactor) || (zoomFactor > MaxZoomFactor))
				zoomFactor = DefaultZoomFactor;
			return zoomFactor;
		}

		private void UpdateChartScale()
		{
			double maxLevel = MaxLevel;
			// Double division, so zoom 20 gives 3276.75 rather than a truncated value.
			ChartAreas[0].AxisY.Maximum = maxLevel / m_zoomFactor;
			// Storing the factor here lets GetZoomFromSettings restore it the next time Init runs.
			Properties.Settings.Default.ScanZoom = m_zoomFactor;
			m_titleZoom.Text = string.Format("{0}: x{1}", Resources.Zoom, m_zoomFactor);
		}

		/// <summary>
		/// InnerPlotPosition is given in percent of the chart area, and the area's Position in
		/// percent of the client size. Both are scaled to pixels: with an 800 px wide area, 8 px
		/// per percent, an inner X of 10 is 80 px in.
		/// </summary>
		private static RectangleF InnerPlotPositionClientRectangle(Chart chart, ChartArea chartArea)
		{
			RectangleF innerPlotPosition = chartArea.InnerPlotPosition.ToRectangleF();
			RectangleF areaPosition = ChartAreaClientRectangle(chart, chartArea);
			float pixelPerPercentageW = areaPosition.Width / 100;
			float pixelPerPercentageH = areaPosition.Height / 100;
			return new RectangleF(areaPosition.X + pixelPerPercentageW * innerPlotPosition.X,
				areaPosition.Y + pixelPerPercentageH * innerPlotPosition.Y,
				pixelPerPercentageW * innerPlotPosition.Width,
				pixelPerPercentageH * innerPlotPosition.Height);
		}

		private static RectangleF ChartAreaClientRectangle(Chart chart, ChartArea chartArea)
		{
			RectangleF areaPosition = chartArea.Position.ToRectangleF();
			float pixelPerPercentageW = chart.ClientSize.Width / 100f;
			float pixelPerPercentageH = chart.ClientSize.Height / 100f;
			return new RectangleF(pixelPerPercentageW * areaPosition.X, pixelPerPercentageH * areaPosition.Y,
				pixelPerPercentageW * areaPosition.Width, pixelPerPercentageH * areaPosition.Height);
		}
	}

	/// <summary>
	/// Carries the column position worked out from the clicked label's midpoint in OnMouseClick.
	/// </summary>
	class ChartLabelClickedEventArgs : EventArgs
	{
		private readonly int m_index;

		public ChartLabelClickedEventArgs(int index)
		{
			m_index = index;
		}

		public int Index
		{
			get { return m_index; }
		}
	}
}
