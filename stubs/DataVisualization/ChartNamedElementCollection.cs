// Part of the stand-in for the framework's chart assembly (see Chart.cs).
using System.Collections.ObjectModel;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// The chart's areas, series or titles, indexed by position or name.
	/// </summary>
	public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
	{
		private readonly Chart m_chart;

		internal ChartNamedElementCollection(Chart chart)
		{
			m_chart = chart;
		}

		public T this[string name]
		{
			get { return this.First(element => element.Name == name); }
		}

		/// <summary>
		/// Changes only invalidate the chart, and the repaint waits for the message loop anyway,
		/// so there is nothing to hold back here or to release in ResumeUpdates.
		/// </summary>
		public void SuspendUpdates()
		{
		}

		public void ResumeUpdates()
		{
		}

		protected override void InsertItem(int index, T item)
		{
			item.Chart = m_chart;
			base.InsertItem(index, item);
		}
	}
}
