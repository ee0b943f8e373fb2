// Stand-in for the chart renderer: see Chart.cs.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Axis
    {
        double minimum = double.NaN, maximum = double.NaN;
        double shownMin = double.NaN, shownMax = double.NaN;
        // The range drawn, in the axis' scale (decades on a logarithmic axis).
        double low, high = 1;

        // An end that is not set follows the data and reads as the value drawn last (NaN before).
        public double Minimum { get => double.IsNaN(minimum) ? shownMin : minimum; set => minimum = value; }
        public double Maximum { get => double.IsNaN(maximum) ? shownMax : maximum; set => maximum = value; }
        public bool IsLogarithmic { get; set; }
        public Grid MajorGrid { get; } = new Grid();
        public TickMark MajorTickMark { get; } = new TickMark();
        public LabelStyle LabelStyle { get; } = new LabelStyle();

        /// <summary>
        /// Logarithms here are always base 10, the chart control's default LogarithmBase; this stub
        /// has no LogarithmBase property to change it.
        /// </summary>
        double Scale(double v) => IsLogarithmic ? Math.Log10(v) : v;
        double Unscale(double t) => IsLogarithmic ? Math.Pow(10, t) : t;

        // Where v lies between the axis' ends, 0 at the minimum and 1 at the maximum.
        internal double Fraction(double v) => (Scale(v) - low) / (high - low);

        // A round step that cuts range into about five parts; whole decades on a logarithmic axis.
        double Nice(double range)
        {
            double s = Math.Pow(10, Math.Floor(Math.Log10(range / 5))), r = range / 5 / s;
            double step = (r > 5 ? 10 : r > 2 ? 5 : r > 1 ? 2 : 1) * s;
            return IsLogarithmic ? Math.Max(1, Math.Round(step)) : step;
        }

        internal void SetRange(IEnumerable<double> data)
        {
            // On a logarithmic axis, data of zero or below is silently dropped from the range in
            // this stub. The chart control instead raises an error for such points.
            List<double> t = data.Where(v => !IsLogarithmic || v > 0).Select(Scale).Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToList();
            bool autoMin = double.IsNaN(minimum) || (IsLogarithmic && minimum <= 0), autoMax = double.IsNaN(maximum) || (IsLogarithmic && maximum <= 0);
            double lo = !autoMin ? Scale(minimum) : t.Count > 0 ? t.Min() : 0;
            double hi = !autoMax ? Scale(maximum) : t.Count > 0 ? t.Max() : lo + 1;
            if (hi <= lo) hi = lo + 1;
            double step = Nice(hi - lo);
            low = autoMin ? Math.Floor(lo / step) * step : lo;
            high = autoMax ? Math.Ceiling(hi / step) * step : hi;
            if (high <= low) high = low + step;
            shownMin = Unscale(low);
            shownMax = Unscale(high);
        }

        IEnumerable<double> Marks(Grid grid)
        {
            double step = grid.Interval > 0 ? grid.Interval : Nice(high - low);
            double k = Math.Ceiling((low - grid.IntervalOffset) / step - 1e-9);
            for (int n = 0; n < 1000; n++, k++)
            {
                double t = k * step + grid.IntervalOffset;
                if (t > high + 1e-9 * step) yield break;
                yield return Math.Abs(t) < 1e-9 * step ? 0 : t;
            }
        }

        internal void Draw(Graphics g, Rectangle plot, Font font, bool horizontal)
        {
            Func<double, float> at = t => horizontal ? plot.Left + (float)((t - low) / (high - low) * plot.Width)
                                                     : plot.Bottom - (float)((t - low) / (high - low) * plot.Height);
            if (MajorGrid.Enabled)
                foreach (double t in Marks(MajorGrid))
                    if (horizontal) g.DrawLine(Pens.LightGray, at(t), plot.Top, at(t), plot.Bottom);
                    else g.DrawLine(Pens.LightGray, plot.Left, at(t), plot.Right, at(t));
            if (MajorTickMark.Enabled)
                foreach (double t in Marks(MajorTickMark))
                    if (horizontal) g.DrawLine(Pens.Black, at(t), plot.Bottom, at(t), plot.Bottom + 4);
                    else g.DrawLine(Pens.Black, plot.Left - 4, at(t), plot.Left, at(t));
            // A label that would overlap the one before it is left out.
            float free = float.MinValue;
            if (LabelStyle.Enabled)
                foreach (double t in Marks(LabelStyle))
                {
                    string text = Unscale(t).ToString("G6");
                    SizeF size = g.MeasureString(text, font);
                    float start = horizontal ? at(t) - size.Width / 2 : -at(t) - size.Height / 2;
                    if (start < free) continue;
                    free = start + (horizontal ? size.Width : size.Height) + 2;
                    if (horizontal) g.DrawString(text, font, Brushes.Black, start, plot.Bottom + 5);
                    else g.DrawString(text, font, Brushes.Black, plot.Left - 5 - size.Width, -start - size.Height);
                }
        }
    }
}
