// Stand-in for the chart renderer: see Chart.cs. The names are those of System.Drawing.Drawing2D.DashStyle.
namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartDashStyle { Dash, DashDot, DashDotDot, Dot, Solid }
}
