/*
 * A WinForms user control that combines a Telerik pivot grid, a field list and an optional chart
 * fed by the grid's chart data provider. The constructor installs a localization provider, creates
 * the settings and the field hider, and then InitRadPivotGrid wires grid events, context-menu
 * items and defaults taken from IRadMainProvider.Default. A mouse down records the group or cell
 * element under the pointer, and the context-menu handlers act on that recorded element: they
 * change an aggregate function or edit the formatting items in Settings.FormattingItems, which
 * CellFormatting looks up for every cell. LoadDefaultPivot either loads a saved layout, rebuilding
 * the grid when it is already bound, or derives row, column and aggregate descriptions from
 * DataTable column types. ClearReferences unhooks handlers and disposes the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.Charting;
using Telerik.Pivot.Core;
using Telerik.Pivot.Core.Aggregates;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Localization;
using Telerik.WinControls.UI;


namespace elbeLix
{
    public partial class iPivotGrid : UserControl
    {
        /// <summary>
        /// Used by the field list's NodeAdded handler to hide field nodes for the current
        /// ProgramName.
        /// </summary>
        RadPivotFieldHider fieldHider;
        /// <summary>
        /// Created lazily on the first Custom Formatting click and reused for later clicks;
        /// disposed and reset to null in ClearReferences.
        /// </summary>
        frmPivotFormatting formatting = null;
        /// <summary>
        /// Cache behind ProgramName; empty until the first read succeeds.
        /// </summary>
        string _programName = String.Empty;
        /// <summary>
        /// Captured once from the current culture when the control is constructed;
        /// GroupElementFormatting uses it to render DateTime group headers.
        /// </summary>
        string curshortdate = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        /// <summary>
        /// Built in InitRadPivotGrid and set to null in ClearReferences, so it is rebuilt whenever
        /// the grid is recreated.
        /// </summary>
        RadMenuItem radCustomFormattingMenuItem = null;
        RadMenuItem radConvertAggregateMenuItem = null;
        /// <summary>
        /// Set on every mouse down from the element under the pointer; null when that element is
        /// not a group header.
        /// </summary>
        PivotGroupElement currrentPivotGroupElement = null;
        /// <summary>
        /// Set on every mouse down; null when the element under the pointer is not a data cell.
        /// </summary>
        PivotCellElement currentPivotCellElement = null;
        /// <summary>
        /// Guards the one-time work in LoadRadChartSettings: handler wiring, chart panel height and
        /// axis creation.
        /// </summary>
        bool IsRadChartSettingsLoaded = false;
        /// <summary>
        /// Order matters here: InitRadPivotGrid uses controls created by InitializeComponent, and
        /// the field list starts hidden. The localization provider is replaced only when it is not
        /// already a MyPivotGridLocalizationProvider.
        /// </summary>
        public iPivotGrid()
        {
            if (!(LocalizationProvider<PivotGridLocalizationProvider>.CurrentProvider is MyPivotGridLocalizationProvider))
                LocalizationProvider<PivotGridLocalizationProvider>.CurrentProvider = new MyPivotGridLocalizationProvider();
            Settings = new iPivotGridSetting();
            fieldHider = new RadPivotFieldHider();
            InitializeComponent();
            ShowRadPivotFields(false);
            InitRadPivotGrid();
        }


        /// <summary>
        /// Holds FormattingItems, which CellFormatting reads for every cell and the Custom
        /// Formatting dialog edits.
        /// </summary>
        public iPivotGridSetting Settings { get; set; }


        /// <summary>
        /// A recorded group header edits a single column-wide item. Otherwise every selected cell
        /// gets a row-specific item, and the dialog opens with the item that matches the clicked
        /// cell.
        /// </summary>
        void radCustomFormattingMenuItem_Click(object sender, EventArgs e)
        {

            if (formatting == null) formatting = new frmPivotFormatting();
            List<PivotCellElement> cellElements = new List<PivotCellElement>();
            if (currrentPivotGroupElement != null)
            {
                formatting.item = GetFormattingItem(currrentPivotGroupElement, true);
            }
            else
            {
                formatting.item = GetFormattingItem(currentPivotCellElement, true);
                cellElements = GetSelectedCellElements();
            }
            // With no matching item the dialog starts blank; in the header branch that new item is
            // added to Settings unless its type is None.
            if (formatting.item == null) formatting.item = new iPivotFormattingItem();
            if (formatting.ShowDialog() == DialogResult.OK)
            {
                iPivotFormattingItem itemnew = null;
                if (currrentPivotGroupElement != null)
                {
                    //only for 1 column
                    itemnew = formatting.item;
                    // Choosing None removes the item rather than storing a no-op entry.
                    if (itemnew.FormattingType == EnumiPivotFormattingItemType.None)
                    {
                        if (Settings.FormattingItems.Contains(itemnew))
                            Settings.FormattingItems.Remove(itemnew);
                    }
                    else
                    {
                        // Ties the item to the aggregate whose display name equals the header
                        // text.
                        formatting.item.GroupName = GetPropertyAggregateDescription(currrentPivotGroupElement).PropertyName;
                        if (!Settings.FormattingItems.Contains(itemnew))
                            Settings.FormattingItems.Add(itemnew);
                    }
                }
                else
                {
                    // Each selected cell is handled on its own: None removes that cell's
                    // row-specific item, any other type creates or updates it. Cells without a
                    // PropertyAggregateDescription are skipped.
                    foreach (PivotCellElement element in cellElements)
                    {
                        // With an exact match and a named row only row-specific items are
                        // returned, so a column-wide item is never changed or removed from here.
                        itemnew = GetFormattingItem(element, true);

                        if (formatting.item.FormattingType == EnumiPivotFormattingItemType.None)
                        {
                            if (itemnew != null)
                                Settings.FormattingItems.Remove(itemnew);
                        }
                        else
                        {
                            PropertyAggregateDescription pad = element.AggregateDescription as PropertyAggregateDescription;
                            if (pad == null) continue;
                            if (itemnew == null)
                            {
                                itemnew = new iPivotFormattingItem();
                                Settings.FormattingItems.Add(itemnew);
                            }
                            itemnew.FormattingType = formatting.item.FormattingType;
                            itemnew.GroupName = pad.PropertyName;
                            itemnew.RowName = element.Row.Name;

                        }
                    }
                }
                // Forces the grid to repaint, so CellFormatting runs again with the changed items.
                radPivotTable.PivotGridElement.UpdateUI();
            }
        }

        /// <summary>
        /// Tests every pair of row group and column group, skipping nodes that have no Group.
        /// Selected pairs without a cell element are skipped, so the list can hold fewer cells than
        /// are selected.
        /// </summary>
        List<PivotCellElement> GetSelectedCellElements()
        {
            List<PivotCellElement> cellElements = new List<PivotCellElement>();
            foreach (PivotGroupNode rowGroup in radPivotTable.PivotGridElement.GetRowGroups())
            {
                if (rowGroup.Group == null)
                    continue;
                foreach (PivotGroupNode colGroup in radPivotTable.PivotGridElement.GetColumnGroups())
                {
                    if (colGroup.Group == null)
                        continue;
                    if (radPivotTable.PivotGridElement.IsCellSelected(rowGroup, colGroup))
                    {
                        PivotCellElement cell = radPivotTable.PivotGridElement.GetCellElement(rowGroup, colGroup);
                        if (cell == null)
                            continue;
                        cellElements.Add(cell);
                    }
                }
            }
            return cellElements;

        }

        /// <summary>
        /// Matches by aggregate property name (GroupName) and row name, both compared
        /// case-insensitively. Example: items A(Group "Sales", Row null) and B(Group "sales", Row
        /// "North"). A cell in row North returns B. A cell in row South returns null when
        /// ExactMatch is true, and A when it is false (the CellFormatting case). For a group
        /// element the name comes from currrentPivotGroupElement, not from the argument.
        /// </summary>
        iPivotFormattingItem GetFormattingItem(object cellElement, bool ExactMatch)
        {
            string groupName = null;
            string rowName = null;
            if (cellElement is PivotCellElement)
            {
                PropertyAggregateDescription pad = (cellElement as PivotCellElement).AggregateDescription as PropertyAggregateDescription;
                if (pad != null)
                {
                    groupName = pad.PropertyName;
                    rowName = (cellElement as PivotCellElement).Row.Name;
                }
            }
            else if (cellElement is PivotGroupElement)
            {
                PropertyAggregateDescription pad = GetPropertyAggregateDescription(currrentPivotGroupElement);
                if (pad != null) groupName = pad.PropertyName;
            }
            if (groupName == null)
                return null;
            else
            {
                // First pass finds row-specific items; it runs only when a row name exists or a
                // fallback is allowed.
                if (!ExactMatch || rowName != null)
                {
                    foreach (iPivotFormattingItem item in Settings.FormattingItems)
                    {
                        if (item.RowName != null && rowName != null && String.Compare(item.RowName, rowName, true) == 0 && String.Compare(item.GroupName, groupName, true) == 0)
                        {
                            return item;
                        }
                    }
                }
                // Second pass finds column-wide items (RowName null): it is the only pass for
                // headers and the fallback for cells when ExactMatch is false.
                if (!ExactMatch || rowName == null)
                {
                    foreach (iPivotFormattingItem item in Settings.FormattingItems)
                    {
                        if (item.RowName == null && String.Compare(item.GroupName, groupName, true) == 0)
                        {
                            return item;
                        }
                    }
                }
                return null;
            }
        }








        //*************************************************************************//   FlowLayoutPanel
        public System.Windows.Forms.FlowLayoutPanel FlowPanel
        {
            // Exposes the chart options panel (binding options, series source, series type) to the
            // hosting code.
            get
            {
                return flowLayoutPanelRadChartOptions;
            }
        }

        /// <summary>
        /// Takes the grandparent control's text up to the first '-', trimmed; for example "Sales -
        /// Report" gives "Sales". Both parents must be set, and the result is recomputed until it
        /// is non-empty.
        /// </summary>
        private string ProgramName
        {
            get
            {
                if (string.IsNullOrEmpty(_programName))
                {
                    _programName = this.Parent.Parent.Text.Split('-').FirstOrDefault().Trim();
                }
                return _programName;
            }
        }

        /// <summary>
        /// Runs from the constructor and again after LoadDefaultPivot recreates the grid, so it
        /// must hook whatever instance radPivotTable currently holds.
        /// </summary>
        private void InitRadPivotGrid()
        {

            radPivotFieldList1.FieldsControl.NodeFormatting += FieldsControl_NodeFormatting;
            // Re-associating here points the field list at a freshly recreated grid.
            radPivotFieldList1.AssociatedPivotGrid = radPivotTable;
            // Any exception while hiding a node, such as reading ProgramName before the control
            // has parents, is swallowed and the node stays visible.
            radPivotFieldList1.FieldsControl.NodeAdded += (s, e) =>
            {
                try
                {
                    fieldHider.HideFieldNode(e.Node, ProgramName);
                }
                catch { }

            };
            // CellFormatting applies the stored formatting items; MouseDown records the target of
            // the context-menu actions.
            radPivotTable.CellFormatting += radPivotTable_CellFormatting;

            radPivotTable.MouseDown += radPivotTable_MouseDown;


            radPivotTable.GroupElementFormatting += radPivotTable_GroupElementFormatting;


            //Add Context Menu
            ((radPivotTable.PivotGridElement.ContextMenu as RadContextMenu).DropDown as RadContextMenuDropDown).DropDownOpening += DropDown_DropDownOpening;


            // Parent item for one child per aggregate function listed below; all labels are
            // translated.
            radConvertAggregateMenuItem = new RadMenuItem(IRadMainProvider.Default.GetTrans("Convert Aggregate To"));


            radCustomFormattingMenuItem = new RadMenuItem(IRadMainProvider.Default.GetTrans("Custom Formatting"));
            radCustomFormattingMenuItem.Click += radCustomFormattingMenuItem_Click;

            foreach (AggregateFunction function in new AggregateFunction[] {
                AggregateFunctions.Sum,
                AggregateFunctions.Count,
                AggregateFunctions.Average,
                AggregateFunctions.Max,
                AggregateFunctions.Min,
                AggregateFunctions.Product,
                AggregateFunctions.StdDev,
                AggregateFunctions.StdDevP,
                AggregateFunctions.Var,
                AggregateFunctions.VarP
            })
            {
                // The function passed as the second argument is read back as Tag by
                // PivotChangeAggregateMenuClick.
                RadMenuItem item = new RadMenuItem(IRadMainProvider.Default.GetTrans(function.DisplayName), function);
                item.Click += PivotChangeAggregateMenuClick;
                radConvertAggregateMenuItem.Items.Add(item);
            }




            radPivotTable.PivotGridElement.ShowFilterArea = true;

            // Applies the provider defaults and loads the chart settings; this also runs after
            // each layout load.
            SetDefaultValue();
        }

        private void FieldsControl_NodeFormatting(object sender, TreeNodeFormattingEventArgs e)
        {

            // Shows a translated caption while leaving the node's own text untouched.
            e.NodeElement.ContentElement.Text = IRadMainProvider.Default.GetTrans(e.Node.Text);
        }
        private void radPivotTable_GroupElementFormatting(object sender, PivotGroupElementEventArgs e)
        {
            // Group names are objects; only DateTime names are reformatted, e.g. a pattern
            // "dd.MM.yyyy" builds the format "{0:dd.MM.yyyy}".
            if (e.GroupElement.Data.Group.Name != null && e.GroupElement.Data.Group.Name is DateTime)
            {
                e.GroupElement.Text = String.Format("{0:" + curshortdate + "}", e.GroupElement.Data.Group.Name);
            }
        }


        /// <summary>
        /// Applies the chosen function to the aggregate behind the last header clicked, then
        /// reloads so totals are recomputed; with no recorded header nothing changes.
        /// </summary>
        private void PivotChangeAggregateMenuClick(object sender, EventArgs e)
        {
            PropertyAggregateDescription pad = GetPropertyAggregateDescription(currrentPivotGroupElement);
            if (pad != null)
            {
                pad.AggregateFunction = (sender as RadItem).Tag as AggregateFunction;
                radPivotTable.ReloadData();
            }
        }
        /// <summary>
        /// Returns the first aggregate whose DisplayName equals the header's visible text, or null
        /// for no header or no match.
        /// </summary>
        private PropertyAggregateDescription GetPropertyAggregateDescription(PivotGroupElement groupelement)
        {
            if (groupelement == null) return null;
            foreach (PropertyAggregateDescription pad in radPivotTable.AggregateDescriptions)
            {
                if (pad.DisplayName == groupelement.Text)
                {
                    return pad;
                }
            }
            return null;
        }

        /// <summary>
        /// Applies layout, totals position, export flag and graph visibility in that order, then
        /// chart settings. After a layout load this resets EmptyValueString to empty.
        /// </summary>
        void SetDefaultValue()
        {
            SetTabularCompact(IRadMainProvider.Default.PivotTabularCompact);
            SetFirstLast(IRadMainProvider.Default.PivotTotalRowPositionFirstLast);
            ExportVisualSettings = IRadMainProvider.Default.PivotExportVisualSettings;
            ShowGraph(IRadMainProvider.Default.PivotShowGraph);
            radPivotTable.EmptyValueString = String.Empty;
            LoadRadChartSettings();
        }


        /// <summary>
        /// The flag makes the checkbox and radio handlers attach and axes get added only once per
        /// control. A second run would add duplicate axes and double those handlers.
        /// </summary>
        void LoadRadChartSettings()
        {
            // On later calls only UpdateCompleted is re-attached; removing first keeps a single
            // subscription, and the re-attach is what hooks the provider of a recreated grid.
            bool firstLoad = !IsRadChartSettingsLoaded;
            IsRadChartSettingsLoaded = true;
            // The chart panel takes half the control's height only on first load; later loads keep
            // any splitter position.
            if (firstLoad) this.panelRadChart.Height = this.Height / 2;
            if (firstLoad) LoadEvent();
            else
            {
                this.radPivotTable.ChartDataProvider.UpdateCompleted -= this.ChartDataProvider_UpdateCompleted;
                this.radPivotTable.ChartDataProvider.UpdateCompleted += this.ChartDataProvider_UpdateCompleted;
            }


            this.radChartView1.ChartElement.LegendPosition = LegendPosition.Right;
            this.radChartView1.ChartElement.LegendElement.Alignment = ContentAlignment.TopCenter;
            // Copies provider state into the checkboxes; after LoadEvent these assignments can
            // raise the handlers, which write the same values back.
            this.checkBoxDelayUpdates.Checked = this.radPivotTable.ChartDataProvider.DelayUpdate;
            this.checkBoxSelectionOnly.Checked = this.radPivotTable.ChartDataProvider.SelectionOnly;
            this.checkBoxColumnSubTotals.Checked = this.radPivotTable.ChartDataProvider.IncludeColumnSubTotals;
            this.checkBoxRowSubTotals.Checked = this.radPivotTable.ChartDataProvider.IncludeRowSubTotals;
            this.checkBoxColumnGrandTotals.Checked = this.radPivotTable.ChartDataProvider.IncludeColumnGrandTotals;
            this.checkBoxRowGrandTotals.Checked = this.radPivotTable.ChartDataProvider.IncludeRowGrandTotals;
            // Only one series-source radio is switched on; if the provider's series type is none
            // of Bar, Line or Area, no series-type radio is set.
            if (this.radPivotTable.ChartDataProvider.SeriesAxis == PivotAxis.Rows)
            {
                this.radioRows.ToggleState = ToggleState.On;
            }
            else
            {
                this.radioColumns.ToggleState = ToggleState.On;

            }
            if (this.radPivotTable.ChartDataProvider.GeneratedSeriesType == GeneratedSeriesType.Bar)
            {
                this.radioBarSeries.ToggleState = ToggleState.On;
            }
            else if (this.radPivotTable.ChartDataProvider.GeneratedSeriesType == GeneratedSeriesType.Line)
            {
                this.radioLineSeries.ToggleState = ToggleState.On;
            }
            else if (this.radPivotTable.ChartDataProvider.GeneratedSeriesType == GeneratedSeriesType.Area)
            {
                this.radioAreaSeries.ToggleState = ToggleState.On;
            }
            // The chart view is never recreated, so axes are added once to avoid duplicates.
            if (firstLoad) SetupAxes();
        }

        /// <summary>
        /// All six checkboxes share one handler that dispatches on sender; each radio group shares
        /// its own handler.
        /// </summary>
        private void LoadEvent()
        {

            this.checkBoxDelayUpdates.ToggleStateChanged += this.checkBox_ToggleStateChanged;
            this.checkBoxSelectionOnly.ToggleStateChanged += this.checkBox_ToggleStateChanged;
            this.checkBoxColumnSubTotals.ToggleStateChanged += this.checkBox_ToggleStateChanged;
            this.checkBoxRowSubTotals.ToggleStateChanged += this.checkBox_ToggleStateChanged;
            this.checkBoxColumnGrandTotals.ToggleStateChanged += this.checkBox_ToggleStateChanged;
            this.checkBoxRowGrandTotals.ToggleStateChanged += this.checkBox_ToggleStateChanged;
            this.radioRows.ToggleStateChanged += this.radioRows_ToggleStateChanged;
            this.radioColumns.ToggleStateChanged += this.radioRows_ToggleStateChanged;
            this.radioBarSeries.ToggleStateChanged += this.radioSeries_ToggleStateChanged;
            this.radioLineSeries.ToggleStateChanged += this.radioSeries_ToggleStateChanged;
            this.radioAreaSeries.ToggleStateChanged += this.radioSeries_ToggleStateChanged;
            // Subscribes to the provider of the grid current at first load; LoadRadChartSettings
            // re-attaches it later.
            this.radPivotTable.ChartDataProvider.UpdateCompleted += this.ChartDataProvider_UpdateCompleted;


           
        }

        /// <summary>
        /// Only the first axis is adjusted: bars sit between ticks, lines and areas sit on padded
        /// ticks.
        /// </summary>
        private void UpdateAxesPlotMode()
        {
            if (this.radChartView1.Axes.Count == 0)
                return;

            CategoricalAxis axis = this.radChartView1.Axes[0] as CategoricalAxis;
            if (axis != null)
            {
                if (this.radPivotTable.ChartDataProvider.GeneratedSeriesType == GeneratedSeriesType.Bar)
                {
                    axis.PlotMode = AxisPlotMode.BetweenTicks;
                }
                else
                {
                    axis.PlotMode = AxisPlotMode.OnTicksPadded;
                }
            }
        }

        /// <summary>
        /// Line and area series are stacked after every regeneration; bar series keep their
        /// generated combine mode. Each series is cast to CartesianSeries.
        /// </summary>
        private void UpdateSeriesCombineMode()
        {
            if (this.radPivotTable.ChartDataProvider.GeneratedSeriesType != GeneratedSeriesType.Bar)
            {
                foreach (ChartSeries series in this.radChartView1.Series)
                {
                    CartesianSeries cartesianSeries = (CartesianSeries)series;
                    cartesianSeries.CombineMode = ChartSeriesCombineMode.Stack;
                }
            }
        }


        /// <summary>
        /// Fires for both the newly checked and the unchecked radio; reading every IsChecked makes
        /// the result follow the final state.
        /// </summary>
        void radioSeries_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (this.radioBarSeries.IsChecked)
            {
                this.radPivotTable.ChartDataProvider.GeneratedSeriesType = GeneratedSeriesType.Bar;
            }
            else if (this.radioAreaSeries.IsChecked)
            {
                this.radPivotTable.ChartDataProvider.GeneratedSeriesType = GeneratedSeriesType.Area;
            }
            else if (this.radioLineSeries.IsChecked)
            {
                this.radPivotTable.ChartDataProvider.GeneratedSeriesType = GeneratedSeriesType.Line;

            }
            this.UpdateAxesPlotMode();
        }
        /// <summary>
        /// The provider regenerates series on update, so stacking must be reapplied each time.
        /// </summary>
        private void ChartDataProvider_UpdateCompleted(object sender, EventArgs e)
        {
            this.UpdateSeriesCombineMode();
        }

        void radioRows_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {

            // Any state other than Rows checked means Columns.
            this.radPivotTable.ChartDataProvider.SeriesAxis = this.radioRows.IsChecked ? PivotAxis.Rows : PivotAxis.Columns;
        }
        /// <summary>
        /// Copies the toggled checkbox's state into the matching provider option.
        /// </summary>
        void checkBox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (sender == this.checkBoxDelayUpdates)
            {
                this.radPivotTable.ChartDataProvider.DelayUpdate = checkBoxDelayUpdates.Checked;
            }
            else if (sender == this.checkBoxSelectionOnly)
            {
                this.radPivotTable.ChartDataProvider.SelectionOnly = checkBoxSelectionOnly.Checked;
            }
            else if (sender == this.checkBoxColumnSubTotals)
            {
                this.radPivotTable.ChartDataProvider.IncludeColumnSubTotals = checkBoxColumnSubTotals.Checked;
            }
            else if (sender == this.checkBoxRowSubTotals)
            {
                this.radPivotTable.ChartDataProvider.IncludeRowSubTotals = checkBoxRowSubTotals.Checked;
            }
            else if (sender == this.checkBoxColumnGrandTotals)
            {
                this.radPivotTable.ChartDataProvider.IncludeColumnGrandTotals = checkBoxColumnGrandTotals.Checked;
            }
            else if (sender == this.checkBoxRowGrandTotals)
            {
                this.radPivotTable.ChartDataProvider.IncludeRowGrandTotals = checkBoxRowGrandTotals.Checked;
            }


        }
        /// <summary>
        /// The categorical axis is added first, which is the order UpdateAxesPlotMode expects when
        /// it reads Axes[0].
        /// </summary>
        private void SetupAxes()
        {
            LinearAxis horizontalAxis = new LinearAxis();
            horizontalAxis.AxisType = AxisType.Second;


            CategoricalAxis verticalAxis = new CategoricalAxis();
            verticalAxis.LabelFitMode = AxisLabelFitMode.MultiLine;

            this.radChartView1.Area.Axes.Add(verticalAxis);
            this.radChartView1.Area.Axes.Add(horizontalAxis);
        }

        //*************************************************************************//   Show Hide Pivot Fields 
        public void ShowRadPivotFields(bool bShow)
        {
            // The splitter is hidden together with the field list, so no orphan splitter remains.
            splitter1.Visible = bShow;
            radPivotFieldList1.Visible = bShow;
        }

        /// <summary>
        /// true gives compact column headers with tabular row headers; false gives the reverse.
        /// </summary>
        public void SetTabularCompact(bool bShow)
        {
            if (bShow)
            {
                radPivotTable.ColumnHeadersLayout = PivotLayout.Compact;
                radPivotTable.RowHeadersLayout = PivotLayout.Tabular;
            }
            else
            {
                radPivotTable.ColumnHeadersLayout = PivotLayout.Tabular;
                radPivotTable.RowHeadersLayout = PivotLayout.Compact;

            }
        }
        /// <summary>
        /// One position is applied to all four grand-total and sub-total settings.
        /// </summary>
        public void SetFirstLast(bool bShowFirst)
        {
            TotalsPos pos = TotalsPos.Last;
            if (bShowFirst) pos = TotalsPos.First;
            radPivotTable.ColumnGrandTotalsPosition = pos;
            radPivotTable.ColumnsSubTotalsPosition = pos;
            radPivotTable.RowGrandTotalsPosition = pos;
            radPivotTable.RowsSubTotalsPosition = pos;

        }

        public bool ExportVisualSettings { get; set; }


        /// <summary>
        /// Binding the chart to the grid lets the chart follow the grid's data provider; hiding the
        /// chart unbinds it.
        /// </summary>
        public void ShowGraph(bool bShow)
        {
            splitter2.Visible = bShow;
            panelRadChart.Visible = bShow;
            flowLayoutPanelRadChartOptions.Visible = bShow;
            if (bShow) radChartView1.DataSource = radPivotTable;
            else radChartView1.DataSource = null;

        }

        /// <summary>
        /// Records the target for both buttons, so the context menu knows what was right-clicked.
        /// Only other buttons on an aggregate header sort the first row group by that aggregate's
        /// grand total.
        /// </summary>
        void radPivotTable_MouseDown(object sender, MouseEventArgs e)
        {
            RadElement rad = radPivotTable.PivotGridElement.ElementTree.GetElementAtPoint(e.Location);
            currrentPivotGroupElement = rad as PivotGroupElement;
            currentPivotCellElement = rad as PivotCellElement;
            if (e.Button == MouseButtons.Right) return;
            if (currrentPivotGroupElement == null) return;
            if (radPivotTable.RowGroupDescriptions.Count == 0) return;
            // Counts positions in AggregateDescriptions; the index of the matching header becomes
            // the comparer's AggregateIndex.
            int i = -1;
            foreach (IAggregateDescription agg in radPivotTable.AggregateDescriptions)
            {
                i++;
                // Example: aggregates [Sum of Qty, Sum of Price]; clicking "Sum of Price" gives i
                // = 1.
                if (agg.DisplayName == currrentPivotGroupElement.Text)
                {
                    // the group element was clicked
                    PropertyGroupDescription rowGroupDescription = (PropertyGroupDescription)radPivotTable.RowGroupDescriptions[0];
                    // Any order other than Descending turns into Descending, so the first click
                    // sorts descending.
                    if (rowGroupDescription.SortOrder == Telerik.Pivot.Core.SortOrder.Descending)
                        rowGroupDescription.SortOrder = Telerik.Pivot.Core.SortOrder.Ascending;
                    else
                        rowGroupDescription.SortOrder = Telerik.Pivot.Core.SortOrder.Descending;

                    // Replaces the row group's comparer, so rows are ordered by the grand total of
                    // aggregate i.
                    rowGroupDescription.GroupComparer = new GrandTotalComparer() { AggregateIndex = i };

                    // Reloading is needed for the new order and comparer to take effect.
                    radPivotTable.ReloadData();

                }
            }
        }

        //Apply Formatting to cell
        void radPivotTable_CellFormatting(object sender, PivotCellEventArgs e)
        {
            // Every cell is right-aligned; null and DBNull values keep the grid's own text.
            e.CellElement.TextAlignment = ContentAlignment.MiddleRight;
            if (e.CellElement.Value != null && e.CellElement.Value != DBNull.Value)
            {
                // A non-exact lookup lets a row-specific item win, falling back to the column-wide
                // item.
                iPivotFormattingItem item = GetFormattingItem(e.CellElement, false);
                if (item != null) e.CellElement.Text = item.FormatData(e.CellElement.Value);
            }
        }

        /// <summary>
        /// Returns the current grid; after LoadDefaultPivot recreates it, earlier references point
        /// to the disposed instance.
        /// </summary>
        public RadPivotGrid PivotGrid
        {
            get { return radPivotTable; }
        }

        /// <summary>
        /// Detaches dialog, field list, menus and grid handlers, then disposes the grid; the
        /// control has no usable grid until LoadDefaultPivot replaces it.
        /// </summary>
        public void ClearReferences()
        {
            if (formatting != null)
            {
                formatting.Dispose();
                formatting = null;
            }
            radPivotFieldList1.FieldsControl.NodeFormatting -= FieldsControl_NodeFormatting;
            radPivotFieldList1.AssociatedPivotGrid = null;
            try
            {
                // Clone copies the schema without rows; a source that is not a DataTable throws
                // and is ignored by the catch.
                if (radPivotTable.DataSource != null)
                    radPivotTable.DataSource = (radPivotTable.DataSource as System.Data.DataTable).Clone();
            }
            catch (Exception)
            {
            }
            currrentPivotGroupElement = null;
            // Handlers are detached before the items are cleared and the parent item is dropped;
            // InitRadPivotGrid builds new ones.
            foreach (RadItem item in radConvertAggregateMenuItem.Items)
                item.Click -= PivotChangeAggregateMenuClick;

            radConvertAggregateMenuItem.Items.Clear();
            radConvertAggregateMenuItem = null;
            radCustomFormattingMenuItem.Click -= radCustomFormattingMenuItem_Click;

            radCustomFormattingMenuItem = null;
            ((radPivotTable.PivotGridElement.ContextMenu as RadContextMenu).DropDown as RadContextMenuDropDown).DropDownOpening -= DropDown_DropDownOpening;
            radPivotTable.CellFormatting -= radPivotTable_CellFormatting;

            radPivotTable.MouseDown -= radPivotTable_MouseDown;

            radPivotTable.Dispose();
        }
        public object DataSource
        {
            get
            {
                return radPivotTable.DataSource;
            }
            set
            {
                radPivotTable.DataSource = value;
            }
        }

        /// <summary>
        /// Always clears all four description collections first. A layout takes priority over the
        /// table; the table is used only when layout is null.
        /// </summary>
        public void LoadDefaultPivot(byte[] layout, DataTable table, bool loadedFromFile = false)
        {
            radPivotTable.RowGroupDescriptions.Clear();
            radPivotTable.AggregateDescriptions.Clear();
            radPivotTable.ColumnGroupDescriptions.Clear();
            radPivotTable.FilterDescriptions.Clear();

            if (layout != null)
            {
                object datasource = null;
                // A bound grid is rebuilt before the layout loads unless the layout came from a
                // file; the old data source is kept and reassigned.
                if (radPivotTable.DataSource != null && !loadedFromFile)
                {

                    datasource = radPivotTable.DataSource;
                    ClearReferences();
                    try
                    {
                        this.SuspendLayout();
                        var showFilterArea = radPivotTable.PivotGridElement.ShowFilterArea;

                        // The old grid is removed and disposed; the replacement mirrors the
                        // designer settings and is sized to the control.
                        Controls.Remove(radPivotTable);
                        radPivotTable.Dispose();
                        this.radPivotTable = new Telerik.WinControls.UI.RadPivotGrid();
                        this.radPivotTable.Dock = System.Windows.Forms.DockStyle.Fill;
                        this.radPivotTable.Location = new System.Drawing.Point(0, 0);
                        this.radPivotTable.Name = "radPivotTable";
                        this.radPivotTable.Size = new System.Drawing.Size(this.Width, this.Height);
                        this.radPivotTable.TabIndex = 0;
                        this.radPivotTable.Text = "radPivotTable";
                        Controls.Add(radPivotTable);
                        // Hooks the new grid and rebuilds the menu items that ClearReferences
                        // cleared.
                        InitRadPivotGrid();
                        radPivotTable.DataSource = datasource;
                    }
                    finally
                    {
                        this.ResumeLayout(false);
                    }

                }
                // The stream wraps the caller's bytes, for example those written by SaveLayout.
                using (MemoryStream stream = new MemoryStream(layout))
                {
                    try
                    {
                        // Batching suppresses intermediate refreshes while the layout, reload and
                        // defaults are applied.
                        radPivotTable.BeginUpdate();

                        radPivotTable.LoadLayout(stream);

                        radPivotTable.ReloadData();
                        // Runs after the layout, so the provider defaults and the chart
                        // UpdateCompleted hook apply to this grid.
                        SetDefaultValue();

                    }
                    finally
                    {
                        // In finally, so the grid leaves update mode even if LoadLayout throws.
                        radPivotTable.EndUpdate();

                    }
                }
            }
            else
            {
                // With neither a layout nor a table the grid is left with no descriptions at all.
                if (table == null) return;
                // Maps column types: string gives a row group, DateTime a column group, double,
                // decimal, float or int a Sum aggregate; other types and the column "Id"
                // (case-sensitive) are ignored.
                foreach (DataColumn column in table.Columns)
                {

                    if (!column.ColumnName.Equals("Id"))
                    {                      //create columns fields

                        if (column.DataType == typeof(string))
                        {
                            // Example: columns Id:int, Customer:string, Date:DateTime,
                            // Amount:decimal give rows by Customer, columns by Date and Sum of
                            // Amount.
                            radPivotTable.RowGroupDescriptions.Add(new PropertyGroupDescription()
                            {
                                PropertyName = column.ColumnName,
                                GroupComparer = new GroupNameComparer()
                            });
                        }
                        else if (column.DataType == typeof(DateTime))
                        {
                            radPivotTable.ColumnGroupDescriptions.Add(new PropertyGroupDescription()
                            {
                                PropertyName = column.ColumnName,
                                GroupComparer = new GroupNameComparer()
                            });
                        }
                        else if (column.DataType == typeof(double) || column.DataType == typeof(decimal) || column.DataType == typeof(float) || column.DataType == typeof(int))
                        {
                            // "#,##0.00" renders 1234.5 as "1,234.50".
                            radPivotTable.AggregateDescriptions.Add(new PropertyAggregateDescription()
                            {
                                PropertyName = column.ColumnName,
                                AggregateFunction = AggregateFunctions.Sum,
                                StringFormat = "#,##0.00"
                            });
                        }
                    }
                }


                // Column headers start expanded and row headers collapsed; the aggregates are laid
                // out along the column axis.
                radPivotTable.AutoExpandColumnHeaders = true;
                radPivotTable.AutoExpandRowHeaders = false;
                radPivotTable.AggregatesPosition = PivotAxis.Columns; /// Location of Aggregates
                radPivotTable.ErrorString = IRadMainProvider.Default.GetTrans("Error");
                // Set after the SetDefaultValue call made at construction, so "No Data" is what
                // shows for empty cells in the table-built pivot.
                radPivotTable.EmptyValueString = IRadMainProvider.Default.GetTrans("No Data");
            }
        }

        /// <summary>
        /// Writes the current layout into the caller's stream; LoadDefaultPivot can load those
        /// bytes later.
        /// </summary>
        public void SaveLayout(Stream mem)
        {
            radPivotTable.SaveLayout(mem);
        }
    }
}
