// Stand-in for the chart renderer: see Chart.cs.
namespace System.Windows.Forms.DataVisualization.Charting
{
    // Where an axis draws grid lines, tick marks or labels: at IntervalOffset plus each multiple of
    // Interval (in decades on a logarithmic axis); an Interval of 0 lets the axis choose one.
    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
    }
}
