// Stand-in for the chart renderer: see Chart.cs.
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Series
    {
        public string Name { get; set; } = "";
        // The name of the chart area the series is drawn in; the first area when none has this name.
        public string ChartArea { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        // Color.Empty takes a colour by the series' place in the chart.
        public Color Color { get; set; }
        public int BorderWidth { get; set; } = 1;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public bool IsVisibleInLegend { get; set; } = true;
        public DataPointCollection Points { get; }

        internal Chart Owner;

        public Series()
        {
            Points = new DataPointCollection(this);
        }
    }
}
