// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI chart view): a control that
// draws its categorical series (bars and lines) with GDI+.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Telerik.Charting;

namespace Telerik.WinControls.UI
{
    public enum LegendPosition { Right, Left, Top, Bottom, Float }

    public abstract class Axis : UIChartElement
    {
        public bool ShowLabels { get; set; } = true;
        public string Title { get; set; }
        public string LabelFormat { get; set; }
        public Telerik.Charting.AxisLabelFitMode LabelFitMode { get; set; }
        public AxisHorizontalLocation HorizontalLocation { get; set; }
        public AxisVerticalLocation VerticalLocation { get; set; }
    }
    public enum AxisHorizontalLocation { Left, Right }
    public enum AxisVerticalLocation { Bottom, Top }
    public class CartesianAxis : Axis { }
    public class CategoricalAxis : CartesianAxis { public double GapLength { get; set; } = 0.3; public int LabelInterval { get; set; } = 1; public AxisPlotMode PlotMode { get; set; } }
    public enum AxisPlotMode { BetweenTicks, OnTicks, OnTicksPadded }
    public enum BarLabelModes { Center, Top, OutsideEnd, InsideEnd }
    public class DateTimeCategoricalAxis : CategoricalAxis { }
    public class LinearAxis : CartesianAxis
    {
        /// <summary>
        /// Minimum, Maximum and MajorStep are only stored here: the painting always scales from the
        /// data with zero included and labels five evenly spaced values. Telerik uses these
        /// settings to set the value axis range and its ticks.
        /// </summary>
        public double? Minimum { get; set; }
        public double? Maximum { get; set; }
        public double MajorStep { get; set; }
        public AxisType AxisType { get; set; }
    }
    public enum AxisType { First, Second }

    public class UIChartElement : LightVisualElement { }

    public abstract class ChartSeries : UIChartElement
    {
        public string LegendTitle { get; set; }
        public bool ShowLabels { get; set; }
        public string ValueMember { get; set; }
        public string CategoryMember { get; set; }
        public object DataSource { get; set; }
        public string LabelFormat { get; set; }
        public bool IsVisible { get; set; } = true;
        public new float BorderWidth { get; set; } = 1f;
        public new Color BorderColor { get; set; }
        public RadChartView Owner { get; internal set; }
    }

    /// <summary>A series of (category, value) points.</summary>
    public abstract class CartesianSeries : ChartSeries
    {
        public ObservableCollection<CategoricalDataPoint> DataPoints { get; } = new ObservableCollection<CategoricalDataPoint>();
        public CartesianAxis HorizontalAxis { get; set; }
        public CartesianAxis VerticalAxis { get; set; }
        /// <summary>
        /// CombineMode is only stored: OnPaint always places the bars of a category side by side,
        /// while Telerik stacks the bars of series set to Stack or Stack100.
        /// </summary>
        public ChartSeriesCombineMode CombineMode { get; set; }
        internal IEnumerable<CategoricalDataPoint> Points()
        {
            if (DataPoints.Count > 0 || DataSource == null) return DataPoints;
            return ListBinding.Enumerate(DataSource).Cast<object>().Select(o =>
            {
                var v = ListBinding.GetMember(o, ValueMember);
                double? d = v == null || v == DBNull.Value ? (double?)null : Convert.ToDouble(v);
                return new CategoricalDataPoint(d, ListBinding.GetMember(o, CategoryMember));
            });
        }
    }
    public enum ChartSeriesCombineMode { None, Cluster, Stack, Stack100 }
    public class BarSeries : CartesianSeries
    {
        public BarLabelModes LabelMode { get; set; }
        public BarSeries() { }
        public BarSeries(string valueMember, string categoryMember) { ValueMember = valueMember; CategoryMember = categoryMember; }
    }
    public class LineSeries : CartesianSeries
    {
        public LineSeries() { }
        public LineSeries(string valueMember, string categoryMember) { ValueMember = valueMember; CategoryMember = categoryMember; }
        /// <summary>
        /// Spline is ignored, so lines are always drawn as straight segments, unlike Telerik, where
        /// a spline series draws a smoothed curve.
        /// </summary>
        public bool Spline { get; set; }
        public Color PointColor { get; set; }
    }
    /// <summary>
    /// An AreaSeries is painted exactly like a line here, with no filled area under it as Telerik
    /// draws.
    /// </summary>
    public class AreaSeries : LineSeries { }

    public class ChartSeriesCollection : Collection<ChartSeries>
    {
        private readonly RadChartView owner;
        internal ChartSeriesCollection(RadChartView owner) { this.owner = owner; }
        protected override void InsertItem(int index, ChartSeries item)
        {
            base.InsertItem(index, item);
            item.Owner = owner;
            if (item is CartesianSeries cs)
            {
                cs.HorizontalAxis = cs.HorizontalAxis ?? owner.sharedCategoryAxis;
                cs.VerticalAxis = cs.VerticalAxis ?? owner.sharedValueAxis;
                cs.DataPoints.CollectionChanged += (s, e) => owner.Invalidate();
            }
            owner.Invalidate();
        }
        protected override void RemoveItem(int index) { base.RemoveItem(index); owner.Invalidate(); }
        protected override void ClearItems() { base.ClearItems(); owner.Invalidate(); }
    }

    public abstract class ChartArea
    {
        public bool ShowGrid { get; set; }
        public Collection<Axis> Axes { get; } = new Collection<Axis>();
    }
    public class CartesianArea : ChartArea
    {
        private readonly CartesianGrid grid = new CartesianGrid();
        public CartesianArea() { }
        public CartesianArea(bool showGrid) { ShowGrid = showGrid; }
        public T GetGrid<T>() where T : class => grid as T;
        /// <summary>
        /// Orientation is only stored: bars are always vertical here, while Telerik draws
        /// horizontal bars when the area is Horizontal.
        /// </summary>
        public Orientation Orientation { get; set; } = Orientation.Vertical;
    }
    public class CartesianGrid : UIChartElement
    {
        public bool DrawHorizontalFills { get; set; }
        public bool DrawVerticalStripes { get; set; }
        public bool DrawHorizontalStripes { get; set; } = true;
        public bool DrawVerticalFills { get; set; }
    }

    public class ChartLegendElement : LightVisualElement { public new ContentAlignment Alignment { get; set; } }
    public class RadChartElement : LightVisualElement
    {
        /// <summary>
        /// LegendPosition is ignored by RadChartView's painting, which always puts the legend on
        /// the right, unlike Telerik.
        /// </summary>
        public LegendPosition LegendPosition { get; set; } = LegendPosition.Right;
        public ChartLegendElement LegendElement { get; } = new ChartLegendElement();
        public LightVisualElement TitleElement { get; } = new LightVisualElement();
    }

    /// <summary>Draws its series: bars side by side per category, lines through the categories.</summary>
    public class RadChartView : RadControl
    {
        internal readonly CategoricalAxis sharedCategoryAxis = new CategoricalAxis();
        internal readonly LinearAxis sharedValueAxis = new LinearAxis();
        private ChartArea area = new CartesianArea();
        private static readonly Color[] palette = { Color.SteelBlue, Color.DarkOrange, Color.ForestGreen, Color.Firebrick, Color.MediumPurple, Color.SaddleBrown, Color.HotPink, Color.Gray };

        public RadChartView()
        {
            Series = new ChartSeriesCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.White;
        }
        public ChartSeriesCollection Series { get; }
        public ChartArea AreaDesign { get => area; set { area = value ?? new CartesianArea(); Invalidate(); } }
        public ChartArea Area => area;
        public T GetArea<T>() where T : ChartArea => area as T;
        public RadChartElement ChartElement { get; } = new RadChartElement();
        public bool ShowGrid { get => area.ShowGrid; set { area.ShowGrid = value; Invalidate(); } }
        public bool ShowLegend { get; set; }
        public bool ShowTitle { get; set; }
        public string Title { get; set; }
        public string LegendTitle { get; set; }
        /// <summary>
        /// ShowItemToolTips, ShowPanZoom and ShowTrackBall only store the flag in this stub.
        /// Telerik turns on item tooltips, panning and zooming, and a trackball.
        /// </summary>
        public bool ShowItemToolTips { get; set; }
        public bool ShowPanZoom { get; set; }
        public bool ShowTrackBall { get; set; }
        public object DataSource { get; set; }
        public ChartAxisCollection Axes { get; } = new ChartAxisCollection();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            var rect = ClientRectangle;
            rect.Inflate(-10, -10);
            if (ShowTitle && !string.IsNullOrEmpty(Title))
            {
                using (var f = new Font(Font.FontFamily, Font.Size + 2, FontStyle.Bold)) g.DrawString(Title, f, Brushes.Black, rect.Left, rect.Top);
                rect.Y += 24; rect.Height -= 24;
            }
            var series = Series.OfType<CartesianSeries>().Where(s => s.IsVisible).ToList();
            if (ShowLegend && series.Count > 0)
            {
                int lw = 120;
                int ly = rect.Top;
                if (!string.IsNullOrEmpty(LegendTitle)) { g.DrawString(LegendTitle, Font, Brushes.Black, rect.Right - lw, ly); ly += 18; }
                for (int i = 0; i < series.Count; i++)
                {
                    using (var b = new SolidBrush(palette[i % palette.Length])) g.FillRectangle(b, rect.Right - lw, ly + 3, 10, 10);
                    g.DrawString(series[i].LegendTitle ?? "Series " + (i + 1), Font, Brushes.Black, rect.Right - lw + 14, ly);
                    ly += 18;
                }
                rect.Width -= lw + 10;
            }
            var categories = series.SelectMany(s => s.Points()).Select(p => Convert.ToString(p.Category)).Distinct().ToList();
            var allValues = series.SelectMany(s => s.Points()).Where(p => p.Value.HasValue).Select(p => p.Value.Value).ToList();
            if (categories.Count == 0 || rect.Width < 40 || rect.Height < 40) return;
            double max = Math.Max(0, allValues.DefaultIfEmpty(0).Max()), min = Math.Min(0, allValues.DefaultIfEmpty(0).Min());
            if (max == min) max = min + 1;
            var plot = new Rectangle(rect.Left + 50, rect.Top, rect.Width - 50, rect.Height - 20);
            float Y(double v) => (float)(plot.Bottom - (v - min) / (max - min) * plot.Height);
            g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
            g.DrawLine(Pens.Black, plot.Left, Y(0), plot.Right, Y(0));
            for (int t = 0; t <= 4; t++)
            {
                double v = min + (max - min) * t / 4;
                if (ShowGrid) g.DrawLine(Pens.Gainsboro, plot.Left, Y(v), plot.Right, Y(v));
                g.DrawString(v.ToString("N0"), Font, Brushes.Black, rect.Left, Y(v) - 7);
            }
            float slot = (float)plot.Width / categories.Count;
            for (int c = 0; c < categories.Count; c++)
                g.DrawString(categories[c], Font, Brushes.Black, new RectangleF(plot.Left + c * slot, plot.Bottom + 2, slot, 18), new StringFormat { Alignment = StringAlignment.Center });
            var bars = series.OfType<BarSeries>().ToList();
            for (int i = 0; i < series.Count; i++)
            {
                var s = series[i];
                var color = palette[i % palette.Length];
                var pts = s.Points().ToList();
                if (s is BarSeries)
                {
                    int bi = bars.IndexOf((BarSeries)s);
                    float gap = (float)((s.HorizontalAxis as CategoricalAxis)?.GapLength ?? 0.3);
                    float bw = slot * (1 - gap) / Math.Max(1, bars.Count);
                    using (var b = new SolidBrush(color))
                        foreach (var p in pts.Where(p => p.Value.HasValue))
                        {
                            int c = categories.IndexOf(Convert.ToString(p.Category));
                            float x = plot.Left + c * slot + slot * gap / 2 + bi * bw;
                            float y0 = Y(0), y1 = Y(p.Value.Value);
                            g.FillRectangle(b, x, Math.Min(y0, y1), Math.Max(1, bw - 1), Math.Abs(y1 - y0));
                        }
                }
                else
                {
                    var line = pts.Where(p => p.Value.HasValue).Select(p => new PointF(plot.Left + categories.IndexOf(Convert.ToString(p.Category)) * slot + slot / 2, Y(p.Value.Value))).ToArray();
                    using (var pen = new Pen(color, Math.Max(1f, s.BorderWidth * 2)))
                        if (line.Length > 1) g.DrawLines(pen, line);
                        else if (line.Length == 1) g.FillEllipse(Brushes.Black, line[0].X - 2, line[0].Y - 2, 4, 4);
                }
            }
        }
    }
    public class ChartAxisCollection : Collection<Axis> { }
}
