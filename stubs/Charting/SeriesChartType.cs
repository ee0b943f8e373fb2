// Stand-in for the chart renderer: see Chart.cs.
namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, Line, Spline }
}
