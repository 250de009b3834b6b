using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DetectorControlPanel.UI.Trend
{
	/// <summary>
	/// Draws the samples of the last Settings.Default.SignalGraphDuration seconds as a line from
	/// left to right, oldest first, with named horizontal level lines. The vertical scale spans
	/// the shown samples and levels.
	/// </summary>
	internal class TrendCtrl : Control
	{
		private readonly List<Tuple<DateTimeOffset, double[]>> m_blocks;
		private readonly Dictionary<string, Tuple<double, Color>> m_levels;

		public TrendCtrl()
		{
			m_blocks = new List<Tuple<DateTimeOffset, double[]>>();
			m_levels = new Dictionary<string, Tuple<double, Color>>();
			DoubleBuffered = true;
			ResizeRedraw = true;
		}

		/// <summary>
		/// The samples shown, oldest first.
		/// </summary>
		internal IEnumerable<double> Samples
		{
			get { return m_blocks.SelectMany(block => block.Item2); }
		}

		/// <summary>
		/// The level lines by name: value and colour.
		/// </summary>
		internal IReadOnlyDictionary<string, Tuple<double, Color>> Levels
		{
			get { return m_levels; }
		}

		/// <summary>
		/// Adds a block of samples taken at the time, and drops the blocks that are older than
		/// SignalGraphDuration seconds before it.
		/// </summary>
		public void AddSamples(DateTimeOffset time, double[] samples)
		{
			m_blocks.Add(Tuple.Create(time, samples));

			var duration = TimeSpan.FromSeconds(Properties.Settings.Default.SignalGraphDuration);
			m_blocks.RemoveAll(block => time - block.Item1 > duration);

			Invalidate();
		}

		/// <summary>
		/// Adds the level line of that name, or moves and recolours it.
		/// </summary>
		public void SetLevel(string name, double value, Color color)
		{
			m_levels[name] = Tuple.Create(value, color);

			Invalidate();
		}

		/// <summary>
		/// Removes the samples; the level lines stay.
		/// </summary>
		public void Clear()
		{
			m_blocks.Clear();

			Invalidate();
		}

		/// <summary>
		/// Each level's name is written above its line, so the scale leaves a text line free at
		/// the top.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			double[] samples = Samples.ToArray();
			IEnumerable<double> values = samples.Concat(Levels.Values.Select(level => level.Item1));
			if (!values.Any())
				return;

			double min = values.Min();
			double max = values.Max();
			if (max == min)
			{
				min -= 1;
				max += 1;
			}

			float top = Font.Height;
			float height = ClientSize.Height - 1 - top;
			float width = ClientSize.Width - 1;
			Func<double, float> toY = value => top + (float)((max - value) / (max - min) * height);

			foreach (KeyValuePair<string, Tuple<double, Color>> level in Levels)
			{
				float y = toY(level.Value.Item1);
				using (var pen = new Pen(level.Value.Item2))
				using (var brush = new SolidBrush(level.Value.Item2))
				{
					e.Graphics.DrawLine(pen, 0, y, width, y);
					e.Graphics.DrawString(level.Key, Font, brush, 0, y - Font.Height);
				}
			}

			if (samples.Length < 2)
				return;

			var points = new PointF[samples.Length];
			for (int i = 0; i < samples.Length; i++)
			{
				points[i] = new PointF(i * width / (samples.Length - 1), toY(samples[i]));
			}

			using (var pen = new Pen(ForeColor))
			{
				e.Graphics.DrawLines(pen, points);
			}
		}
	}
}
