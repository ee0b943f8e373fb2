// Stand-in for the chart renderer: see Chart.cs.
using System.Collections.ObjectModel;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Unlike the library's collection, this one accepts two chart areas with the same name.
    /// </summary>
    public class ChartAreaCollection : Collection<ChartArea>
    {
        public ChartArea this[string name] =>
            this.FirstOrDefault(a => a.Name == name) ?? throw new ArgumentException("No chart area named '" + name + "'.");
    }
}
