// STAND-IN for the chart renderer System.Windows.Forms.DataVisualization.Charting (Mono's copy throws
// NotImplementedException as soon as a ChartArea is added). It holds only the members the calibration
// window and its designer use, and draws a plain chart: each chart area (stacked top to bottom) gets an
// axis frame with grid lines, tick marks and labels, within each axis' Minimum and Maximum (or the range
// of the data where these are not set, in decades on a logarithmic axis); each series is drawn in its
// area as a line (or as markers for SeriesChartType.Point) in its colour, and a legend at the right
// names the series that are visible in the legend.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        // Colours for series whose Color is not set, taken by their place in Series.
        static readonly Color[] Palette = { Color.RoyalBlue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Brown, Color.Teal, Color.Magenta };

        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public SeriesCollection Series { get; }

        public Chart()
        {
            Series = new SeriesCollection(this);
            BackColor = Color.White;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            var legend = Series.Where(s => s.IsVisibleInLegend).ToList();
            int legendWidth = legend.Count == 0 ? 0 : (int)legend.Max(s => g.MeasureString(s.Name, Font).Width) + 35;
            legendWidth = Math.Min(legendWidth, Width / 3);
            int areaHeight = Height / Math.Max(1, ChartAreas.Count);
            for (int i = 0; i < ChartAreas.Count; i++)
            {
                Rectangle plot = Rectangle.FromLTRB(55, i * areaHeight + 10, Width - legendWidth - 15, (i + 1) * areaHeight - 25);
                if (plot.Width > 10 && plot.Height > 10)
                    DrawArea(g, ChartAreas[i], plot);
            }
            for (int i = 0; i < legend.Count; i++)
            {
                int x = Width - legendWidth, y = 10 + i * (Font.Height + 4);
                if (legend[i].ChartType == SeriesChartType.Point)
                    using (Brush brush = new SolidBrush(ColorOf(legend[i])))
                        g.FillEllipse(brush, x + 7, y + Font.Height / 2 - 3, 6, 6);
                else
                    using (Pen pen = PenOf(legend[i], 2))
                        g.DrawLine(pen, x, y + Font.Height / 2, x + 20, y + Font.Height / 2);
                g.DrawString(legend[i].Name, Font, Brushes.Black, x + 25, y);
            }
        }

        void DrawArea(Graphics g, ChartArea area, Rectangle plot)
        {
            var series = Series.Where(s => (ChartAreas.FirstOrDefault(a => a.Name == s.ChartArea) ?? ChartAreas[0]) == area).ToList();
            area.AxisX.SetRange(series.SelectMany(s => s.Points.Values.Select(p => p.X)));
            area.AxisY.SetRange(series.SelectMany(s => s.Points.Values.Select(p => p.Y)));
            area.AxisX.Draw(g, plot, Font, true);
            area.AxisY.Draw(g, plot, Font, false);
            g.DrawRectangle(Pens.Black, plot);

            GraphicsState state = g.Save();
            g.SetClip(plot);
            foreach (Series s in series)
            {
                PointF[] pts = s.Points.Values
                    .Where(p => (!area.AxisX.IsLogarithmic || p.X > 0) && (!area.AxisY.IsLogarithmic || p.Y > 0))
                    .Select(p => new PointF(Clamp(plot.Left + plot.Width * area.AxisX.Fraction(p.X)), Clamp(plot.Bottom - plot.Height * area.AxisY.Fraction(p.Y))))
                    .ToArray();
                if (s.ChartType == SeriesChartType.Point)
                    using (Brush brush = new SolidBrush(ColorOf(s)))
                        foreach (PointF p in pts)
                            g.FillEllipse(brush, p.X - 3, p.Y - 3, 6, 6);
                else if (pts.Length > 1)
                    using (Pen pen = PenOf(s, s.BorderWidth))
                    {
                        if (s.ChartType == SeriesChartType.Spline) g.DrawCurve(pen, pts);
                        else g.DrawLines(pen, pts);
                    }
            }
            g.Restore(state);
        }

        // Keeps points far outside the plot within what the graphics library can draw.
        static float Clamp(double v) => (float)Math.Max(-1e5, Math.Min(1e5, v));

        Color ColorOf(Series s) => s.Color.IsEmpty ? Palette[Series.IndexOf(s) % Palette.Length] : s.Color;

        Pen PenOf(Series s, int width) =>
            new Pen(ColorOf(s), Math.Max(1, width)) { DashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), s.BorderDashStyle.ToString()) };
    }
}
