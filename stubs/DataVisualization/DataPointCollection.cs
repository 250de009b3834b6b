// Part of the stand-in for the framework's chart assembly (see Chart.cs).
using System.Collections;
using System.Collections.ObjectModel;

namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// The points of a series.
	/// </summary>
	public class DataPointCollection : Collection<DataPoint>
	{
		private readonly Series m_series;

		internal DataPointCollection(Series series)
		{
			m_series = series;
		}

		/// <summary>
		/// Replaces the points with one for each value of the first source, copied now. Further
		/// sources (more Y values a point) are not supported.
		/// </summary>
		public void DataBindY(params IEnumerable[] yValue)
		{
			Clear();
			foreach (object value in yValue[0])
				Add(new DataPoint(Convert.ToDouble(value)));
			m_series.Chart?.Invalidate();
		}
	}
}
