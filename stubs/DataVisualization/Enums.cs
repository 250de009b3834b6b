// Part of the stand-in for the framework's chart assembly (see Chart.cs).
namespace System.Windows.Forms.DataVisualization.Charting
{
	public enum AxisName
	{
		X,
		Y,
	}

	public enum AxisEnabled
	{
		Auto,
		True,
		False,
	}

	public enum TickMarkStyle
	{
		None,
		OutsideArea,
	}

	public enum ChartElementType
	{
		Nothing,
		AxisLabels,
	}
}
