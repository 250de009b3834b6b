// Part of the stand-in for the framework's chart assembly (see Chart.cs).
namespace System.Windows.Forms.DataVisualization.Charting
{
	/// <summary>
	/// An element found by name in its chart's collections.
	/// </summary>
	public abstract class ChartNamedElement
	{
		public string Name { get; set; }

		/// <summary>
		/// The chart whose collection holds the element, repainted when the element changes.
		/// </summary>
		internal Chart Chart { get; set; }
	}
}
