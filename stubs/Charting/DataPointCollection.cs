// Stand-in for the chart renderer: see Chart.cs.
using System.Collections.Generic;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Keeps bare (X, Y) pairs rather than DataPoint objects, and has no indexer.
    /// </summary>
    public class DataPointCollection
    {
        readonly Series series;
        internal readonly List<(double X, double Y)> Values = new List<(double X, double Y)>();

        internal DataPointCollection(Series series) { this.series = series; }

        public int AddXY(double xValue, double yValue)
        {
            Values.Add((xValue, yValue));
            series.Owner?.Invalidate();
            return Values.Count - 1;
        }

        public void Clear()
        {
            Values.Clear();
            series.Owner?.Invalidate();
        }
    }
}
