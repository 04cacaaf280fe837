// A plain stand-in for System.Windows.Forms.DataVisualization.Charting.Chart.
// Mono's System.Windows.Forms.DataVisualization is an empty shell (ChartAreas.Add throws
// NotImplementedException), so this assembly (ChartStandIn) supplies the same namespace with
// only the members the tool uses. It paints for real, but plainly: each chart area's plot area
// framed, the axis titles and the axis minimum and maximum as labels, and each series scaled
// into its area as a polyline (Line, FastLine), dots (Point) or bars (Column).
// No legend, no interactivity.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Only four chart types exist in this stub; the library's enum has many more, such as Bar,
    /// Area and Pie.
    /// </summary>
    public enum SeriesChartType { Point, Line, FastLine, Column }

    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] Palette = { Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65),
            Color.FromArgb(224, 64, 10), Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191) };
        bool repaintPending;

        public Chart()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            ChartAreas = new ChartAreaCollection(this);
            Series = new SeriesCollection(this);
        }

        public ChartAreaCollection ChartAreas { get; private set; }
        public SeriesCollection Series { get; private set; }

        public void BeginInit() { }
        public void EndInit() { Changed(); }

        // Asks for one repaint after a change to the areas, series or points; safe from any thread.
        internal void Changed()
        {
            if (repaintPending || !IsHandleCreated || IsDisposed) return;
            repaintPending = true;
            if (InvokeRequired) BeginInvoke(new MethodInvoker(Invalidate));
            else Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            repaintPending = false;
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int n = ChartAreas.Count;
            for (int i = 0; i < n; i++)
            {
                var cell = new RectangleF(0, ClientSize.Height * i / (float)n, ClientSize.Width, ClientSize.Height / (float)n);
                PaintArea(g, ChartAreas[i], cell);
            }
        }

        // The series drawn in an area: those naming it, plus those naming no existing area in the first one.
        List<Series> SeriesIn(ChartArea area)
        {
            var list = new List<Series>();
            foreach (Series s in Series)
            {
                ChartArea target = ChartAreas[s.ChartArea] ?? (ChartAreas.Count > 0 ? ChartAreas[0] : null);
                if (target == area) list.Add(s);
            }
            return list;
        }

        void PaintArea(Graphics g, ChartArea area, RectangleF cell)
        {
            List<Series> series = SeriesIn(area);
            bool columns = series.Exists(s => s.ChartType == SeriesChartType.Column);
            double xmin, xmax, ymin, ymax, step = MinStep(series);
            Range(series, true, area.AxisX, columns ? step / 2 : 0, false, out xmin, out xmax);
            Range(series, false, area.AxisY, 0, columns, out ymin, out ymax);

            string xlo = area.AxisX.Label(xmin), xhi = area.AxisX.Label(xmax);
            string ylo = area.AxisY.Label(ymin), yhi = area.AxisY.Label(ymax);
            Font xf = area.AxisX.LabelStyle.Font, yf = area.AxisY.LabelStyle.Font;
            SizeF xhiSize = g.MeasureString(xhi, xf);
            float yLabelW = Math.Max(g.MeasureString(ylo, yf).Width, g.MeasureString(yhi, yf).Width);
            float yTitleH = string.IsNullOrEmpty(area.AxisY.Title) ? 0 : area.AxisY.TitleFont.GetHeight(g);
            float xTitleH = string.IsNullOrEmpty(area.AxisX.Title) ? 0 : area.AxisX.TitleFont.GetHeight(g);

            RectangleF plot;
            ElementPosition p = area.InnerPlotPosition;
            // A set InnerPlotPosition is taken here as percent of the whole chart, while in the
            // library it is percent of its chart area.
            if (!p.Auto)
                plot = new RectangleF(ClientSize.Width * p.X / 100f, ClientSize.Height * p.Y / 100f,
                                      ClientSize.Width * p.Width / 100f, ClientSize.Height * p.Height / 100f);
            else
            {
                float left = 8 + yTitleH + 4 + yLabelW + 4, right = 8 + xhiSize.Width / 2;
                float top = 6 + yf.GetHeight(g) / 2, bottom = 4 + xf.GetHeight(g) + 2 + xTitleH + 6;
                plot = new RectangleF(cell.X + left, cell.Y + top, cell.Width - left - right, cell.Height - top - bottom);
            }
            if (plot.Width < 2 || plot.Height < 2) return;

            Func<double, float> px = x => Clamp(plot.Left + (x - xmin) / (xmax - xmin) * plot.Width);
            Func<double, float> py = y => Clamp(plot.Bottom - (y - ymin) / (ymax - ymin) * plot.Height);

            DrawGrid(g, area.AxisX, xmin, xmax, plot, px, true);
            DrawGrid(g, area.AxisY, ymin, ymax, plot, py, false);

            GraphicsState state = g.Save();
            g.SetClip(plot);
            for (int i = 0; i < series.Count; i++)
                DrawSeries(g, series[i], Series.IndexOf(series[i]), plot, px, py, step, ymin, ymax);
            g.Restore(state);
            g.DrawRectangle(Pens.Black, plot.X, plot.Y, plot.Width, plot.Height);

            // Minimum and maximum labels, then the titles.
            using (var brush = new SolidBrush(ForeColor))
            {
                float lh = xf.GetHeight(g);
                SizeF xloSize = g.MeasureString(xlo, xf);
                g.DrawString(xlo, xf, brush, plot.Left - xloSize.Width / 2, plot.Bottom + 4);
                g.DrawString(xhi, xf, brush, plot.Right - xhiSize.Width / 2, plot.Bottom + 4);
                float yh = yf.GetHeight(g);
                g.DrawString(ylo, yf, brush, plot.Left - 4 - g.MeasureString(ylo, yf).Width, plot.Bottom - yh / 2);
                g.DrawString(yhi, yf, brush, plot.Left - 4 - g.MeasureString(yhi, yf).Width, plot.Top - yh / 2);
                var centred = new StringFormat { Alignment = StringAlignment.Center };
                if (xTitleH > 0)
                    g.DrawString(area.AxisX.Title, area.AxisX.TitleFont, brush, plot.Left + plot.Width / 2, plot.Bottom + 4 + lh + 2, centred);
                if (yTitleH > 0)
                {
                    GraphicsState before = g.Save();   // not ResetTransform: keep the caller's offset
                    g.TranslateTransform(plot.Left - 4 - yLabelW - 4 - yTitleH, plot.Top + plot.Height / 2);
                    g.RotateTransform(-90);
                    g.DrawString(area.AxisY.Title, area.AxisY.TitleFont, brush, 0, 0, centred);
                    g.Restore(before);
                }
            }
        }

        static float Clamp(double v)
        {
            return (float)Math.Max(-1e6, Math.Min(1e6, v));
        }

        // Axis limits: the axis's Minimum/Maximum when set, otherwise from the data (pad is added
        // around the data, e.g. half a column; zero can be forced into the range for columns).
        static void Range(List<Series> series, bool isX, Axis axis, double pad, bool withZero, out double min, out double max)
        {
            double lo = double.PositiveInfinity, hi = double.NegativeInfinity;
            foreach (Series s in series)
                foreach (DataPoint d in s.Points)
                {
                    if (double.IsNaN(d.XValue) || d.YValues.Length == 0 || double.IsNaN(d.YValues[0])) continue;
                    double v = isX ? d.XValue : d.YValues[0];
                    if (double.IsInfinity(v)) continue;
                    lo = Math.Min(lo, v);
                    hi = Math.Max(hi, v);
                }
            if (lo > hi) { lo = 0; hi = 1; }
            else { lo -= pad; hi += pad; }
            if (withZero) { lo = Math.Min(lo, 0); hi = Math.Max(hi, 0); }
            min = double.IsNaN(axis.Minimum) ? lo : axis.Minimum;
            max = double.IsNaN(axis.Maximum) ? hi : axis.Maximum;
            if (!(max > min))
            {
                if (double.IsNaN(axis.Maximum)) max = min + 1;
                else min = max - 1;
            }
        }

        // The smallest gap between neighbouring x values of the column series (their bar width).
        static double MinStep(List<Series> series)
        {
            double step = double.PositiveInfinity;
            foreach (Series s in series)
            {
                if (s.ChartType != SeriesChartType.Column) continue;
                for (int i = 1; i < s.Points.Count; i++)
                {
                    double d = Math.Abs(s.Points[i].XValue - s.Points[i - 1].XValue);
                    if (d > 0 && d < step) step = d;
                }
            }
            return double.IsInfinity(step) ? 1 : step;
        }

        static void DrawGrid(Graphics g, Axis axis, double min, double max, RectangleF plot, Func<double, float> map, bool isX)
        {
            double iv = axis.Interval;
            // No grid lines are drawn unless Interval is set above zero; the library, with
            // Interval left automatic, chooses an interval itself and draws the major grid.
            if (!axis.MajorGrid.Enabled || !(iv > 0) || (max - min) / iv > 100) return;
            for (double v = Math.Ceiling(min / iv) * iv; v <= max; v += iv)
            {
                float c = map(v);
                if (isX) g.DrawLine(Pens.LightGray, c, plot.Top, c, plot.Bottom);
                else g.DrawLine(Pens.LightGray, plot.Left, c, plot.Right, c);
            }
        }

        static void DrawSeries(Graphics g, Series s, int index, RectangleF plot, Func<double, float> px, Func<double, float> py,
                               double step, double ymin, double ymax)
        {
            Color color = s.Color.IsEmpty ? Palette[index % Palette.Length] : s.Color;
            int width = Math.Max(1, s.BorderWidth);
            using (var pen = new Pen(color, width))
            using (var brush = new SolidBrush(color))
            {
                var run = new List<PointF>();
                float size = 4 + width;
                float y0 = py(Math.Max(ymin, Math.Min(ymax, 0)));
                float barW = Math.Max(1f, Math.Abs(px(step) - px(0)) * 0.8f);
                foreach (DataPoint d in s.Points)
                {
                    bool bad = double.IsNaN(d.XValue) || d.YValues.Length == 0 || double.IsNaN(d.YValues[0]);
                    if (s.ChartType == SeriesChartType.Line || s.ChartType == SeriesChartType.FastLine)
                    {
                        if (bad) { Lines(g, pen, run); continue; }
                        run.Add(new PointF(px(d.XValue), py(d.YValues[0])));
                    }
                    else if (bad) continue;
                    else if (s.ChartType == SeriesChartType.Point)
                        g.FillEllipse(brush, px(d.XValue) - size / 2, py(d.YValues[0]) - size / 2, size, size);
                    else
                    {
                        float y = py(d.YValues[0]);
                        g.FillRectangle(brush, px(d.XValue) - barW / 2, Math.Min(y, y0), barW, Math.Max(1f, Math.Abs(y - y0)));
                    }
                }
                Lines(g, pen, run);
            }
        }

        static void Lines(Graphics g, Pen pen, List<PointF> run)
        {
            if (run.Count >= 2) g.DrawLines(pen, run.ToArray());
            run.Clear();
        }
    }

    public class ChartArea
    {
        internal Chart Owner;

        public ChartArea()
        {
            Name = "";
            AxisX = new Axis(this);
            AxisY = new Axis(this);
            InnerPlotPosition = new ElementPosition(this);
        }

        public string Name { get; set; }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        // In percent of the chart; Auto (nothing set) means automatic margins.
        public ElementPosition InnerPlotPosition { get; private set; }

        internal void Changed() { if (Owner != null) Owner.Changed(); }
    }

    public class ElementPosition
    {
        readonly ChartArea area;
        float x, y, width, height;
        bool auto = true;

        internal ElementPosition(ChartArea area) { this.area = area; }

        public float X { get { return x; } set { x = value; Set(); } }
        public float Y { get { return y; } set { y = value; Set(); } }
        public float Width { get { return width; } set { width = value; Set(); } }
        public float Height { get { return height; } set { height = value; Set(); } }
        internal bool Auto { get { return auto; } }

        void Set() { auto = false; area.Changed(); }
    }

    public class Axis
    {
        readonly ChartArea area;
        double minimum = double.NaN, maximum = double.NaN, interval;
        string title = "";

        internal Axis(ChartArea area)
        {
            this.area = area;
            Crossing = double.NaN;
            TitleFont = new Font("Microsoft Sans Serif", 8f);
            IsLabelAutoFit = true;
            LabelStyle = new LabelStyle();
            MajorGrid = new Grid();
        }

        // NaN means "from the data".
        public double Minimum { get { return minimum; } set { minimum = value; area.Changed(); } }
        public double Maximum { get { return maximum; } set { maximum = value; area.Changed(); } }
        public double Interval { get { return interval; } set { interval = value; area.Changed(); } }
        /// <summary>
        /// Crossing and IsLabelAutoFit are stored but never read in this stub; in the library,
        /// Crossing places where the axis line crosses and IsLabelAutoFit resizes labels to fit.
        /// </summary>
        public double Crossing { get; set; }
        public string Title { get { return title; } set { title = value ?? ""; area.Changed(); } }
        public Font TitleFont { get; set; }
        public bool IsLabelAutoFit { get; set; }
        public LabelStyle LabelStyle { get; set; }
        public Grid MajorGrid { get; set; }

        internal string Label(double v)
        {
            string f = LabelStyle.Format;
            if (string.IsNullOrEmpty(f)) return v.ToString("G6", CultureInfo.CurrentCulture);
            return f.Contains("{") ? string.Format(CultureInfo.CurrentCulture, f, v) : v.ToString(f, CultureInfo.CurrentCulture);
        }
    }

    public class LabelStyle
    {
        public LabelStyle() { Font = new Font("Microsoft Sans Serif", 8f); Format = ""; }
        public Font Font { get; set; }
        public string Format { get; set; }
        /// <summary>
        /// Stored but ignored here, whereas the library spaces axis labels by it.
        /// </summary>
        public double Interval { get; set; }
    }

    public class Grid
    {
        public Grid() { Enabled = true; }
        public bool Enabled { get; set; }
    }

    public class Series
    {
        internal Chart Owner;
        /// <summary>
        /// A new series defaults to Line in this stub, whereas the library's default chart type is
        /// Column.
        /// </summary>
        SeriesChartType chartType = SeriesChartType.Line;
        Color color = Color.Empty;
        int borderWidth = 1;

        public Series() : this("") { }
        public Series(string name)
        {
            Name = name;
            ChartArea = "";
            IsVisibleInLegend = true;
            Points = new DataPointCollection(this);
        }

        public string Name { get; set; }
        public string ChartArea { get; set; }   // the name of a ChartArea; unknown or "" means the first
        public SeriesChartType ChartType { get { return chartType; } set { chartType = value; Changed(); } }
        public Color Color { get { return color; } set { color = value; Changed(); } }
        public int BorderWidth { get { return borderWidth; } set { borderWidth = value; Changed(); } }
        public bool IsVisibleInLegend { get; set; }
        public DataPointCollection Points { get; private set; }

        internal void Changed() { if (Owner != null) Owner.Changed(); }
    }

    public class DataPoint
    {
        public DataPoint(double xValue, double yValue) { XValue = xValue; YValues = new double[] { yValue }; }
        public double XValue { get; set; }
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        readonly Series series;
        internal DataPointCollection(Series series) { this.series = series; }

        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return Count - 1;
        }

        protected override void InsertItem(int index, DataPoint item) { base.InsertItem(index, item); series.Changed(); }
        protected override void SetItem(int index, DataPoint item) { base.SetItem(index, item); series.Changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); series.Changed(); }
        protected override void ClearItems() { base.ClearItems(); series.Changed(); }
    }

    public class SeriesCollection : Collection<Series>
    {
        readonly Chart chart;
        internal SeriesCollection(Chart chart) { this.chart = chart; }

        public Series Add(string name)
        {
            var s = new Series(name);
            Add(s);
            return s;
        }

        // By name; null when there is none.
        public Series this[string name]
        {
            // An unknown name gives null in this stub, unlike the library, which throws
            // ArgumentException.
            get { foreach (Series s in this) if (s.Name == name) return s; return null; }
        }

        protected override void InsertItem(int index, Series item)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (!string.IsNullOrEmpty(item.Name) && this[item.Name] != null)
                throw new ArgumentException("A series named '" + item.Name + "' already exists.");
            base.InsertItem(index, item);
            item.Owner = chart;
            chart.Changed();
        }
        protected override void SetItem(int index, Series item) { this[index].Owner = null; base.SetItem(index, item); item.Owner = chart; chart.Changed(); }
        protected override void RemoveItem(int index) { this[index].Owner = null; base.RemoveItem(index); chart.Changed(); }
        protected override void ClearItems() { foreach (Series s in this) s.Owner = null; base.ClearItems(); chart.Changed(); }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        readonly Chart chart;
        internal ChartAreaCollection(Chart chart) { this.chart = chart; }

        // By name; null when there is none.
        public ChartArea this[string name]
        {
            // An unknown name gives null in this stub, unlike the library, which throws
            // ArgumentException; SeriesIn relies on that null to fall back to the first area.
            get { foreach (ChartArea a in this) if (a.Name == name) return a; return null; }
        }

        protected override void InsertItem(int index, ChartArea item) { base.InsertItem(index, item); item.Owner = chart; chart.Changed(); }
        protected override void SetItem(int index, ChartArea item) { base.SetItem(index, item); item.Owner = chart; chart.Changed(); }
        protected override void RemoveItem(int index) { this[index].Owner = null; base.RemoveItem(index); chart.Changed(); }
        protected override void ClearItems() { foreach (ChartArea a in this) a.Owner = null; base.ClearItems(); chart.Changed(); }
    }
}
