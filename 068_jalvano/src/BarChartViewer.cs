/*
 * Shows one data row's monthly values as a bar chart, titled from the row's Title column. Two
 * optional line series can be added: one for a previous-year row and one for per-month budget
 * columns. The caller sets Row, and optionally LastYearRow, before the form loads. The Load event
 * then calls DrawChart, which rebuilds every series from those rows, and each check box calls
 * DrawChart again when toggled.
 */
namespace jalvano
{
    using System;
    using System.Data;

    using Telerik.WinControls;
    using Telerik.WinControls.UI;

    /// <inheritdoc />
    public partial class BarChartViewer : ShapedForm
    {
        /// <inheritdoc />
        /// <summary>
        /// Initializes a new instance of the BarChartViewer class.
        /// </summary>
        public BarChartViewer()
        {
            // InitializeComponent runs first so the chart and check boxes exist before DrawChart
            // uses them. Drawing on Load rather than here lets the caller set Row and LastYearRow
            // after construction.
            this.InitializeComponent();
            this.Load += this.BarChartViewer_Load;
        }

        /// <summary>
        /// The parameterless constructor gives culture-invariant month names such as "January",
        /// whatever the user's culture, and Row's month columns must use exactly those names. All
        /// viewers share this one instance.
        /// </summary>
        private static System.Globalization.DateTimeFormatInfo formatInfoinfo = new System.Globalization.DateTimeFormatInfo();

        /// <summary>
        /// The row.
        /// </summary>
        public DataRow Row;

        /// <summary>
        /// The last year row.
        /// </summary>
        public DataRow LastYearRow = null;

        private void BarChartViewer_Load(object sender, EventArgs e)
        {
            this.DrawChart();
        }

        private void DrawChart()
        {
            // New series objects are built on every call, so redrawing after a toggle never adds
            // points twice.
            var barSeries = new BarSeries("Balance", this.Row["Title"].ToString())
            {
                LegendTitle = "Balance",
                Name = "Q1",
                ShowLabels = true,
                LabelFormat = "{0:N2}",
                LabelMode = BarLabelModes.OutsideEnd
            };

            var lineSeriesLastYear = new LineSeries
            {
                LegendTitle = "Last Year",
                Name = "Q2"
            };
            lineSeriesLastYear.BorderWidth = lineSeriesLastYear.BorderWidth * 2;

            var lineSeriesBudget = new LineSeries
            {
                LegendTitle = "Budget"
            };
            lineSeriesBudget.BorderWidth = lineSeriesBudget.BorderWidth * 2;

            // For monthNumber 3 the month column is "March" and the budget column is
            // "MonthBudget3". A month whose column is absent from Row's table is skipped. A null
            // value this year skips both the bar and the budget point, so the budget line has
            // points only where a bar exists.
            for (int monthNumber = 1; monthNumber <= 12; monthNumber++)
            {
                var monthName = formatInfoinfo.GetMonthName(monthNumber);
                if (this.Row.Table.Columns.Contains(monthName))
                {
                    if (!this.Row.IsNull(monthName))
                    {
                        barSeries.DataPoints.Add(
                            new Telerik.Charting.CategoricalDataPoint(
                                System.Convert.ToDouble(this.Row[monthName]),
                                monthName));
                        lineSeriesBudget.DataPoints.Add(
                            new Telerik.Charting.CategoricalDataPoint(
                                System.Convert.ToDouble(this.Row["MonthBudget" + monthNumber.ToString()]),
                                monthName));
                    }

                    // The last-year point depends only on LastYearRow's own value, so it can
                    // appear in a month that has no bar.
                    if (this.LastYearRow != null && !this.LastYearRow.IsNull(monthName))
                    {
                        lineSeriesLastYear.DataPoints.Add(
                            new Telerik.Charting.CategoricalDataPoint(
                                System.Convert.ToDouble(this.LastYearRow[monthName]),
                                monthName));
                    }
                }
            }

            // DrawChart runs again on each toggle, so the old series are removed first. Line
            // series are added before the bar series.
            this.radChartView1.Series.Clear();
            if (this.chkShowLastYear.Checked)
            {
                this.radChartView1.Series.Add(lineSeriesLastYear);
            }

            if (this.chkShowBudget.Checked)
            {
                this.radChartView1.Series.Add(lineSeriesBudget);
            }

            this.radChartView1.Series.Add(barSeries);

            var cartesianArea = this.radChartView1.GetArea<CartesianArea>();
            cartesianArea.ShowGrid = true;
            var grid = cartesianArea.GetGrid<CartesianGrid>();
            grid.DrawHorizontalFills = true;
            grid.DrawVerticalStripes = false;
            // A count above one means at least one line is shown, and a gap length of 0 removes
            // the space between bars. Each line series' axis is checked for null first, since a
            // series left out of the chart may have none. With bars alone, a gap of 0.5 keeps
            // space between them.
            if (this.radChartView1.Series.Count > 1)
            {
                (barSeries.HorizontalAxis as CategoricalAxis).GapLength = 0;
                if (lineSeriesLastYear.HorizontalAxis != null)
                {
                    (lineSeriesLastYear.HorizontalAxis as CategoricalAxis).GapLength = 0;
                }

                if (lineSeriesBudget.HorizontalAxis != null)
                {
                    (lineSeriesBudget.HorizontalAxis as CategoricalAxis).GapLength = 0;
                }
            }
            else
            {
                (barSeries.HorizontalAxis as CategoricalAxis).GapLength = 0.5;
            }

            this.radChartView1.ShowLegend = true;
            this.radChartView1.ShowGrid = true;
            this.radChartView1.LegendTitle = "Legend";
            this.radChartView1.ShowItemToolTips = true;
            this.radChartView1.Title = this.Row["Title"].ToString();
            this.radChartView1.ShowTitle = true;
        }

        /// <summary>
        /// Both check boxes redraw the whole chart. The designer sets their On state before
        /// attaching these handlers, so setup does not draw early.
        /// </summary>
        private void chkShowLastYear_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            this.DrawChart();
        }

        private void chkShowBudget_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            this.DrawChart();
        }
    }
}
