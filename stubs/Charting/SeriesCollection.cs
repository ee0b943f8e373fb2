// Stand-in for the chart renderer: see Chart.cs.
using System.Collections.ObjectModel;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Removing a series does not redraw the chart here, unlike the library, which does.
    /// </summary>
    public class SeriesCollection : Collection<Series>
    {
        readonly Chart owner;

        internal SeriesCollection(Chart owner) { this.owner = owner; }

        public Series this[string name] =>
            this.FirstOrDefault(s => s.Name == name) ?? throw new ArgumentException("No series named '" + name + "'.");

        public Series Add(string name)
        {
            var series = new Series { Name = name };
            Add(series);
            return series;
        }

        // Series names are unique within a chart.
        protected override void InsertItem(int index, Series item)
        {
            if (this.Any(s => s.Name == item.Name))
                throw new ArgumentException("A series named '" + item.Name + "' is already in the chart.");
            item.Owner = owner;
            base.InsertItem(index, item);
            owner.Invalidate();
        }
    }
}
