// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): grid templates, view
// definitions, summaries, cell/row elements, editors and the grid's event arguments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    #region templates
    public enum SystemRowPosition { Top, Bottom }
    public enum GridViewClipboardPasteMode { Disable, Enable, Disabled = 0 }
    public enum GridViewClipboardCopyMode { Disable, Enable, EnableWithoutHeaderText, EnableAlwaysIncludeHeaderText }
    public enum GridViewSelectionMode { FullRowSelect, CellSelect }
    public enum RadGridViewDragDropMode { None }

    public interface IGridViewDefinition { }
    public class TableViewDefinition : IGridViewDefinition { }
    public class ColumnGroupsViewDefinition : IGridViewDefinition
    {
        public Collection<GridViewColumnGroup> ColumnGroups { get; } = new Collection<GridViewColumnGroup>();
    }
    public class GridViewColumnGroup
    {
        public GridViewColumnGroup() { }
        public GridViewColumnGroup(string text) { Text = text; }
        public string Text { get; set; }
        public Collection<GridViewColumnGroup> Groups { get; } = new Collection<GridViewColumnGroup>();
        public Collection<GridViewColumnGroupRow> Rows { get; } = new Collection<GridViewColumnGroupRow>();
    }
    public class GridViewColumnGroupRow { public Collection<GridViewColumn> Columns { get; } = new Collection<GridViewColumn>(); }
    public class HtmlViewDefinition : IGridViewDefinition { }

    /// <summary>The settings of a grid level. The master template forwards them to the grid.</summary>
    public class GridViewTemplate : IHierarchicalRow, ISupportInitialize
    {
        // Designer code brackets the template's settings with BeginInit/EndInit; the settings are
        // applied as they are set, so there is nothing to hold back.
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        IHierarchicalRow IHierarchicalRow.Parent => null;
        bool IHierarchicalRow.HasChildRows() => Rows.Count > 0;
        GridViewChildRowCollection IHierarchicalRow.ChildRows { get { var c = new GridViewChildRowCollection(); foreach (var r in Rows.Where(r => r.IsVisible)) c.Add(r); return c; } }
        public IList<GridViewRowInfo> SelectedRows => Grid?.SelectedRows ?? new List<GridViewRowInfo>();
        public GridViewSynchronizationService SynchronizationService { get; } = new GridViewSynchronizationService();
        public void Reset() { if (Grid != null) { Grid.DataSource = null; Grid.Columns.Clear(); } else { Columns.Clear(); detachedRows.Clear(); } }
        public RadGridView Owner => Grid;
        private object dataSource;
        public GridViewTemplate() { Columns = new GridViewColumnCollection(); detachedRows = new GridViewRowCollection(this); }
        internal GridViewTemplate(RadGridView grid) { Grid = grid; }
        internal RadGridView Grid { get; }

        public virtual GridViewColumnCollection Columns { get; }
        public virtual GridViewRowCollection Rows => Grid != null ? Grid.Rows : detachedRows;
        private readonly GridViewRowCollection detachedRows;
        public virtual object DataSource { get => Grid != null ? Grid.DataSource : dataSource; set { if (Grid != null) Grid.DataSource = value; else dataSource = value; } }
        public virtual string DataMember { get => Grid?.DataMember ?? dataMember; set { if (Grid != null) Grid.DataMember = value; else dataMember = value; } }
        private string dataMember;
        public string Caption { get; set; }
        public GridViewTemplateCollection Templates { get; } = new GridViewTemplateCollection();
        public GridViewTemplate Parent { get; internal set; }
        public GridViewHierarchyDataProvider HierarchyDataProvider { get; set; }
        public IGridViewDefinition ViewDefinition { get; set; } = new TableViewDefinition();
        public SortDescriptorCollection SortDescriptors => Grid?.SortDescriptors ?? sorts;
        private readonly SortDescriptorCollection sorts = new SortDescriptorCollection();
        public GroupDescriptorCollection GroupDescriptors => Grid?.GroupDescriptors ?? groups;
        private readonly GroupDescriptorCollection groups = new GroupDescriptorCollection();
        public FilterDescriptorCollection FilterDescriptors => Grid?.FilterDescriptors ?? filters;
        private readonly FilterDescriptorCollection filters = new FilterDescriptorCollection();
        public GridViewSummaryRowItemCollection SummaryRowsTop => Grid?.SummaryRowsTop ?? top;
        private readonly GridViewSummaryRowItemCollection top = new GridViewSummaryRowItemCollection();
        public GridViewSummaryRowItemCollection SummaryRowsBottom => Grid?.SummaryRowsBottom ?? bottom;
        private readonly GridViewSummaryRowItemCollection bottom = new GridViewSummaryRowItemCollection();
        public IList<GridViewRowInfo> ChildRows => Rows.Where(r => r.IsVisible).ToList();

        public virtual bool AllowAddNewRow { get => Grid?.AllowAddNewRow ?? allowAdd; set { if (Grid != null) Grid.AllowAddNewRow = value; else allowAdd = value; } }
        private bool allowAdd = true;
        public virtual bool AllowDeleteRow { get => Grid?.AllowDeleteRow ?? allowDelete; set { if (Grid != null) Grid.AllowDeleteRow = value; else allowDelete = value; } }
        private bool allowDelete = true;
        public virtual bool AllowEditRow { get => Grid?.AllowEditRow ?? allowEdit; set { if (Grid != null) Grid.AllowEditRow = value; else allowEdit = value; } }
        private bool allowEdit = true;
        public bool ReadOnly { get => !AllowEditRow; set => AllowEditRow = !value; }
        public bool EnableFiltering { get => Grid?.EnableFiltering ?? enableFiltering; set { if (Grid != null) Grid.EnableFiltering = value; else enableFiltering = value; } }
        private bool enableFiltering;
        public bool EnableGrouping { get => Grid?.EnableGrouping ?? enableGrouping; set { if (Grid != null) Grid.EnableGrouping = value; else enableGrouping = value; } }
        private bool enableGrouping = true;
        public bool EnableSorting { get => Grid?.EnableSorting ?? enableSorting; set { if (Grid != null) Grid.EnableSorting = value; else enableSorting = value; } }
        private bool enableSorting = true;
        public bool EnableCustomFiltering { get; set; }
        public bool EnableCustomSorting { get; set; }
        public bool EnableCustomGrouping { get; set; }
        public bool EnableHierarchyFiltering { get; set; }
        public bool EnablePaging { get; set; }
        public int PageSize { get; set; } = 20;
        public bool ShowFilteringRow { get; set; } = true;
        public bool ShowHeaderCellButtons { get; set; }
        public bool ShowColumnHeaders { get => Grid?.ColumnHeadersVisible ?? true; set { if (Grid != null) Grid.ColumnHeadersVisible = value; } }
        public bool ShowRowHeaderColumn { get => Grid?.RowHeadersVisible ?? true; set { if (Grid != null) Grid.RowHeadersVisible = value; } }
        public bool ShowTotals { get; set; }
        public bool ShowParentGroupSummaries { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowChildViewCaptions { get; set; }
        public bool ShowFilterCellOperatorText { get; set; } = true;
        public bool ShowSearchRow { get; set; }
        public bool AutoExpandGroups { get; set; }
        public bool AutoGenerateColumns { get => Grid?.AutoGenerateColumns ?? autoGen; set { if (Grid != null) Grid.AutoGenerateColumns = value; else autoGen = value; } }
        private bool autoGen = true;
        public bool AutoGenerateHierarchy { get; set; }
        public bool AllowColumnChooser { get; set; } = true;
        public bool AllowColumnHeaderContextMenu { get; set; } = true;
        public bool AllowCellContextMenu { get; set; } = true;
        public bool AllowColumnReorder { get => Grid?.AllowUserToOrderColumns ?? true; set { if (Grid != null) Grid.AllowUserToOrderColumns = value; } }
        public bool AllowColumnResize { get => Grid?.AllowUserToResizeColumns ?? true; set { if (Grid != null) Grid.AllowUserToResizeColumns = value; } }
        public bool AllowRowResize { get => Grid?.AllowUserToResizeRows ?? true; set { if (Grid != null) Grid.AllowUserToResizeRows = value; } }
        public bool AllowDragToGroup { get; set; } = true;
        public bool AllowRowReorder { get; set; }
        public bool AllowSearchRow { get; set; }
        public bool AllowAutoSizeColumns { get; set; }
        public bool MultiSelect { get => Grid?.MultiSelect ?? multi; set { if (Grid != null) Grid.MultiSelect = value; else multi = value; } }
        private bool multi;
        public GridViewSelectionMode SelectionMode { get => Grid?.SelectionMode2 ?? GridViewSelectionMode.FullRowSelect; set { if (Grid != null) Grid.SelectionMode2 = value; } }
        public SystemRowPosition AddNewRowPosition { get; set; } = SystemRowPosition.Bottom;
        public GridViewClipboardPasteMode ClipboardPasteMode { get; set; }
        public GridViewClipboardCopyMode ClipboardCopyMode { get; set; } = GridViewClipboardCopyMode.Enable;
        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode { get => Grid?.AutoSizeColumnsMode ?? mode; set { if (Grid != null) Grid.AutoSizeColumnsMode = value; else mode = value; } }
        private GridViewAutoSizeColumnsMode mode;
        public int ChildViewTabsPosition { get; set; }
        public GridDataView DataView => Grid != null ? new GridDataView(Grid) : null;
        public GridViewInfo MasterViewInfo => Grid?.MasterView;
        public RadSortOrder ColumnChooserSortOrder { get; set; }

        public void BestFitColumns() => Grid?.BestFitColumns();
        public void BestFitColumns(BestFitColumnMode mode) => Grid?.BestFitColumns(mode);
        public void Refresh() => Grid?.Refresh();
        /// <summary>
        /// The column is ignored: the whole grid is refreshed, the same as Refresh().
        /// </summary>
        public void Refresh(GridViewColumn column) => Grid?.Refresh();
        /// <summary>
        /// ExpandAll, CollapseAll, ExpandAllGroups and CollapseAllGroups have empty bodies in this
        /// stub; Telerik expands or collapses every hierarchy row or group of the template.
        /// </summary>
        public void ExpandAll() { }
        public void CollapseAll() { }
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void BeginUpdate() => Grid?.SuspendLayout();
        public void EndUpdate() => Grid?.ResumeLayout(true);
        /// <summary>
        /// notify is ignored, so this behaves exactly like EndUpdate().
        /// </summary>
        public void EndUpdate(bool notify) => EndUpdate();
        public void LoadFrom(IDataReader reader)
        {
            var t = new DataTable(); t.Load(reader);
            DataSource = t;
        }
    }

    public class MasterGridViewTemplate : GridViewTemplate
    {
        internal MasterGridViewTemplate(RadGridView grid) : base(grid) { }
        public override GridViewColumnCollection Columns => Grid.Columns;
    }

    public class GridViewTemplateCollection : Collection<GridViewTemplate> { }

    /// <summary>Looks through the rows of the grid (DataView of a template).</summary>
    public class GridDataView : IEnumerable<GridViewRowInfo>
    {
        private readonly RadGridView grid;
        internal GridDataView(RadGridView grid) { this.grid = grid; }
        /// <summary>
        /// Groups is always a new empty list here; Telerik lists the top-level groups when the view
        /// is grouped.
        /// </summary>
        public IList<DataGroup> Groups => new List<DataGroup>();
        public int ItemCount => grid.Rows.Count(r => r.IsVisible);
        public GridViewRowInfo CurrentItem => grid.CurrentRow;
        public IEnumerator<GridViewRowInfo> GetEnumerator() => grid.Rows.Where(r => r.IsVisible).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public IList<GridViewRowInfo> Indexer => grid.Rows.Where(r => r.IsVisible).ToList();
        public void Refresh() => grid.Refresh();
    }

    public class GridViewRelation
    {
        public GridViewRelation() { }
        public GridViewRelation(GridViewTemplate parent) { ParentTemplate = parent; }
        public GridViewRelation(GridViewTemplate parent, GridViewTemplate child) { ParentTemplate = parent; ChildTemplate = child; }
        public string RelationName { get; set; }
        public GridViewTemplate ParentTemplate { get; set; }
        public GridViewTemplate ChildTemplate { get; set; }
        public StringCollection ParentColumnNames { get; } = new StringCollection();
        public StringCollection ChildColumnNames { get; } = new StringCollection();
    }
    public class StringCollection : Collection<string> { }
    public class GridViewRelationCollection : Collection<GridViewRelation>
    {
        /// <summary>Relates the rows of a template to rows of the same template (a tree of rows); kept as a relation.</summary>
        public GridViewRelation AddSelfReference(GridViewTemplate template, string childKey, string parentKey)
        {
            var r = new GridViewRelation(template, template) { RelationName = "SelfReference" };
            r.ChildColumnNames.Add(childKey); r.ParentColumnNames.Add(parentKey);
            Add(r);
            return r;
        }
    }
    public enum KnownEvents { CellPropertyChanged, CurrentChanged, PropertyChanged, ViewChanged }
    /// <summary>Holds back grid notices while suspended.</summary>
    public class GridViewSynchronizationService
    {
        private readonly HashSet<KnownEvents> suspended = new HashSet<KnownEvents>();
        public void SuspendEvent(KnownEvents e) => suspended.Add(e);
        public void ResumeEvent(KnownEvents e) => suspended.Remove(e);
        public bool IsEventSuspended(KnownEvents e) => suspended.Contains(e);
    }

    public abstract class GridViewHierarchyDataProvider
    {
        protected GridViewHierarchyDataProvider(GridViewTemplate template) { Template = template; }
        public GridViewTemplate Template { get; }
        public virtual IList<GridViewRowInfo> GetChildRows(GridViewRowInfo parentRow, GridViewInfo view) => new List<GridViewRowInfo>();
        public virtual void Refresh() { }
    }

    /// <summary>Asks the grid (RowSourceNeeded) for the child rows of a row.</summary>
    public class GridViewEventDataProvider : GridViewHierarchyDataProvider
    {
        /// <summary>
        /// This provider adds nothing to its base: GetChildRows is inherited and returns an empty
        /// list, so no child rows come from it. Telerik's event data provider fills the child rows
        /// through the RowSourceNeeded event.
        /// </summary>
        public GridViewEventDataProvider(GridViewTemplate template) : base(template) { }
    }

    public class GridViewRowSourceNeededEventArgs : EventArgs
    {
        public GridViewRowSourceNeededEventArgs(GridViewRowInfo parentRow, GridViewTemplate template) { ParentRow = parentRow; Template = template; }
        public GridViewRowInfo ParentRow { get; }
        public GridViewTemplate Template { get; }
        public IList<GridViewRowInfo> SourceCollection { get; } = new List<GridViewRowInfo>();
    }
    public delegate void GridViewRowSourceNeededEventHandler(object sender, GridViewRowSourceNeededEventArgs e);

    /// <summary>A view of a template (the master view is the grid itself).</summary>
    public class GridViewInfo
    {
        internal GridViewInfo(RadGridView grid) { Grid = grid; }
        public GridViewInfo(GridViewTemplate template) { ViewTemplate = template; Grid = template?.Grid; }
        internal RadGridView Grid { get; }
        public GridViewTemplate ViewTemplate { get; }
        public IList<GridViewRowInfo> Rows => Grid?.Rows;
        public IList<GridViewRowInfo> ChildRows => Grid?.Rows.Where(r => r.IsVisible).ToList();
        public GridViewRowInfo CurrentRow => Grid?.CurrentRow;
        /// <summary>
        /// ParentRow is always null in this stub; in Telerik a child view gives the row that owns
        /// it.
        /// </summary>
        public GridViewRowInfo ParentRow => null;
        /// <summary>
        /// Each of these system-row properties builds a new row on every read in this stub, so two
        /// reads never return the same object; Telerik returns the view's own system rows.
        /// </summary>
        public GridViewTableHeaderRowInfo TableHeaderRow => new GridViewTableHeaderRowInfo(this);
        public GridViewFilteringRowInfo TableFilteringRow => new GridViewFilteringRowInfo(this);
        public GridViewNewRowInfo TableAddNewRow => new GridViewNewRowInfo(this);
        public GridViewSearchRowInfo TableSearchRow => new GridViewSearchRowInfo(this);
        /// <summary>
        /// A new GridViewSummaryRowInfo is built for every summary row item in the top and bottom
        /// collections on each read. For example, 1 top item and 2 bottom items give 3 rows, none
        /// of them kept.
        /// </summary>
        public IList<GridViewSummaryRowInfo> SummaryRows => Grid == null ? new List<GridViewSummaryRowInfo>() : Grid.SummaryRowsTop.Concat(Grid.SummaryRowsBottom).Select(r => new GridViewSummaryRowInfo(this)).ToList();
    }
    #endregion

    #region summaries
    public enum GridAggregateFunction { None, Count, Sum, Min, Max, Avg, First, Last, StDev, Var, Var2 }

    /// <summary>A summary of a column: evaluated over the visible data rows.</summary>
    public class GridViewSummaryItem
    {
        public GridViewSummaryItem() { }
        public GridViewSummaryItem(string name, string formatString, GridAggregateFunction aggregate) { Name = name; FormatString = formatString; Aggregate = aggregate; }
        public GridViewSummaryItem(string name, string formatString, string aggregateExpression) { Name = name; FormatString = formatString; AggregateExpression = aggregateExpression; }
        public string Name { get; set; }
        public string FormatString { get; set; } = "{0}";
        public GridAggregateFunction Aggregate { get; set; }
        public string AggregateExpression { get; set; }
        public GridViewSummaryRowItem Owner { get; internal set; }

        public virtual object Evaluate(IHierarchicalRow row)
        {
            // The row passed in is used only to find its grid. The summary then runs over every
            // visible row of that grid, not over the rows of one group or child view as in
            // Telerik.
            var grid = (row as GridViewRowInfo)?.GridViewControl ?? (row as GridViewTemplate)?.Owner;
            var rows = grid?.Rows.Where(r => r.IsVisible).ToList() ?? new List<GridViewRowInfo>();
            // With no visible rows, every aggregate except Count gives null, and Count gives 0.
            if (rows.Count == 0 && Aggregate != GridAggregateFunction.Count) return null;
            var values = rows.Select(r => r.Cells[Name]?.Value).Where(v => v != null && v != DBNull.Value).ToList();
            decimal Num(object v) { try { return Convert.ToDecimal(v); } catch { return 0; } }
            switch (Aggregate)
            {
                case GridAggregateFunction.Count: return rows.Count;
                case GridAggregateFunction.Sum: return values.Sum(Num);
                case GridAggregateFunction.Min: return values.Count == 0 ? null : (object)values.Min(Num);
                case GridAggregateFunction.Max: return values.Count == 0 ? null : (object)values.Max(Num);
                case GridAggregateFunction.Avg: return values.Count == 0 ? null : (object)values.Average(Num);
                case GridAggregateFunction.First: return values.FirstOrDefault();
                case GridAggregateFunction.Last: return values.LastOrDefault();
                // StDev, Var and Var2 end up here and give null in this stub, unlike Telerik,
                // which computes standard deviation and variance; None also gives null.
                default: return null;
            }
        }
        public string GetSummaryText(IHierarchicalRow row)
        {
            var v = Evaluate(row);
            try { return string.Format(FormatString ?? "{0}", v); } catch (FormatException) { return Convert.ToString(v); }
        }
    }

    public class GridViewSummaryRowItem : Collection<GridViewSummaryItem>
    {
        public GridViewSummaryRowItem() { }
        public GridViewSummaryRowItem(GridViewSummaryItem[] items) { foreach (var i in items) Add(i); }
        public void AddRange(params GridViewSummaryItem[] items) { foreach (var i in items) Add(i); }
        public GridViewSummaryItem this[string name] => this.FirstOrDefault(i => i.Name == name);
        protected override void InsertItem(int index, GridViewSummaryItem item) { item.Owner = this; base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
        internal Action Changed;
        /// <summary>
        /// BeginUpdate is empty in this stub, so each Add made before EndUpdate still raises
        /// Changed, and EndUpdate raises it once more; Telerik holds back notifications until
        /// EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() => Changed?.Invoke();
    }
    public class GridViewSummaryRowItemCollection : Collection<GridViewSummaryRowItem>
    {
        internal Action Changed;
        protected override void InsertItem(int index, GridViewSummaryRowItem item) { base.InsertItem(index, item); item.Changed = () => Changed?.Invoke(); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    public class GroupSummaryEvaluationEventArgs : EventArgs
    {
        public GroupSummaryEvaluationEventArgs(object value, object context, string formatString, GridViewSummaryItem item, IHierarchicalRow parent) { Value = value; Context = context; FormatString = formatString; SummaryItem = item; Parent = parent; }
        public object Value { get; set; }
        public object Context { get; }
        public string FormatString { get; set; }
        public GridViewSummaryItem SummaryItem { get; }
        public IHierarchicalRow Parent { get; }
        public DataGroup Group => Context as DataGroup;
    }
    public delegate void GroupSummaryEvaluateEventHandler(object sender, GroupSummaryEvaluationEventArgs e);
    #endregion

    #region cell and row elements
    /// <summary>The painted cell handed to CellFormatting; what the handler sets is applied to the DataGridView cell.</summary>
    public class GridCellElement : LightVisualElement, IContextMenuProvider
    {
        public object Value { get => value; set => this.value = value; }
        private object value;
        public GridCellElement() { }
        public GridCellElement(GridViewColumn column, GridRowElement row) { ColumnInfo = column; RowElement = row; }
        public GridViewColumn ColumnInfo { get; internal set; }
        public GridViewDataColumn Data => ColumnInfo as GridViewDataColumn;
        public GridViewRowInfo RowInfo => RowElement?.RowInfo;
        public GridRowElement RowElement { get; internal set; }
        public int ColumnIndex => ColumnInfo?.Index ?? -1;
        public int RowIndex => RowInfo?.Index ?? -1;
        public bool IsCurrent { get; internal set; }
        public bool IsSelected { get; internal set; }
        public bool IsCurrentColumn { get; internal set; }
        public bool IsCurrentRow { get; internal set; }
        public bool IsEditable { get; internal set; }
        public bool IsPinned => ColumnInfo?.IsPinned ?? false;
        public RadGridView GridControl => RowElement?.GridControl;
        public GridTableElement TableElement => GridControl?.TableElement;
        public GridViewTemplate ViewTemplate => GridControl?.MasterTemplate;
        public virtual void Initialize(GridViewColumn column, GridRowElement row) { ColumnInfo = column; RowElement = row; }
        public virtual void SetContent() { SetContentCore(Value); }
        protected virtual void SetContentCore(object value) { }
        public virtual void UpdateInfo() { }
        public virtual bool IsCompatible(GridViewColumn data, object context) => true;
        public string FormatString => ColumnInfo?.FormatString;
        public new virtual void Synchronize() { }
        internal void Reset()
        {
            foreach (var p in new[] { VisualElement.BackColorProperty, VisualElement.ForeColorProperty, VisualElement.FontProperty, DrawFillProperty, GradientStyleProperty, TextProperty, ToolTipTextProperty, ImageProperty, DrawBorderProperty })
                ResetValue(p, ValueResetFlags.Local);
            TextAlignment = ContentAlignment.MiddleLeft;
        }
    }
    public class GridDataCellElement : GridCellElement
    {
        public GridDataCellElement(GridViewColumn column, GridRowElement row) : base(column, row) { }
    }
    public class GridVirtualizedCellElement : GridCellElement { }
    public class GridHeaderCellElement : GridCellElement { public GridHeaderCellElement(GridViewColumn column, GridRowElement row) : base(column, row) { } }
    public class GridTableHeaderCellElement : GridHeaderCellElement { public GridTableHeaderCellElement(GridViewColumn column, GridRowElement row) : base(column, row) { } }
    public class GridRowHeaderCellElement : GridCellElement { public GridRowHeaderCellElement(GridViewColumn column, GridRowElement row) : base(column, row) { } }
    public class GridGroupExpanderCellElement : GridCellElement { public GridGroupExpanderCellElement(GridViewColumn column, GridRowElement row) : base(column, row) { } public LightVisualElement Expander { get; } = new LightVisualElement(); }
    public class GridSummaryCellElement : GridCellElement { public GridSummaryCellElement(GridViewColumn column, GridRowElement row) : base(column, row) { } }
    public class GridDetailViewCellElement : GridCellElement { public GridDetailViewCellElement(GridViewColumn column, GridRowElement row) : base(column, row) { } public RadPageViewStripElement PageViewElement { get; } = new RadPageViewStripElement(); }
    public class GridFilterCellElement : GridCellElement { public GridFilterCellElement(GridViewDataColumn column, GridRowElement row) : base(column, row) { } }
    public class GridComboBoxCellElement : GridDataCellElement { public GridComboBoxCellElement(GridViewColumn column, GridRowElement row) : base(column, row) { } }
    public class GridCheckBoxCellElement : GridDataCellElement { public GridCheckBoxCellElement(GridViewColumn column, GridRowElement row) : base(column, row) { } }
    public class GridDateTimeCellElement : GridDataCellElement { public GridDateTimeCellElement(GridViewColumn column, GridRowElement row) : base(column, row) { } }
    public class GridCommandCellElement : GridDataCellElement
    {
        public GridCommandCellElement(GridViewColumn column, GridRowElement row) : base(column, row) { }
        public RadButtonElement CommandButton { get; } = new RadButtonElement();
    }

    /// <summary>The painted row handed to RowFormatting.</summary>
    public class GridRowElement : LightVisualElement
    {
        internal RadGridView grid;
        public GridViewRowInfo RowInfo { get; internal set; }
        public GridViewRowInfo Data => RowInfo;
        public RadGridView GridControl => grid;
        public GridTableElement TableElement => grid?.TableElement;
        public GridViewTemplate ViewTemplate => grid?.MasterTemplate;
        public bool IsCurrent => RowInfo?.IsCurrent ?? false;
        public bool IsSelected => RowInfo?.IsSelected ?? false;
        public bool IsOdd => RowInfo?.IsOdd ?? false;
        /// <summary>
        /// VisualCells is always empty here; Telerik gives the cell elements painted in the row.
        /// </summary>
        public IEnumerable<GridCellElement> VisualCells => new GridCellElement[0];
        internal void Reset()
        {
            foreach (var p in new[] { VisualElement.BackColorProperty, VisualElement.ForeColorProperty, VisualElement.FontProperty, DrawFillProperty, GradientStyleProperty })
                ResetValue(p, ValueResetFlags.Local);
        }
    }
    public class GridDataRowElement : GridRowElement { }
    public class GridTableHeaderRowElement : GridRowElement { }
    public class GridGroupHeaderRowElement : GridRowElement { }
    public class GridSummaryRowElement : GridRowElement { }
    public class GridNewRowElement : GridRowElement { }
    public class GridFilterRowElement : GridRowElement { }

    /// <summary>The table part of the grid (row height, scroll bars, update batching).</summary>
    public class GridTableElement : LightVisualElement
    {
        private readonly RadGridView grid;
        internal GridTableElement(RadGridView grid) { this.grid = grid; }
        public int RowHeight { get => grid.RowTemplate.Height; set { grid.RowTemplate.Height = value; foreach (DataGridViewRow r in grid.BaseRows) r.Height = value; } }
        public int TableHeaderHeight { get => grid.ColumnHeadersHeight; set { grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing; grid.ColumnHeadersHeight = Math.Max(4, value); } }
        public int RowHeaderColumnWidth { get => grid.RowHeadersWidth; set => grid.RowHeadersWidth = Math.Max(4, value); }
        public int GroupHeaderHeight { get; set; }
        public int FilterRowHeight { get; set; }
        public int SearchRowHeight { get; set; }
        public int RowSpacing { get; set; }
        public int CellSpacing { get; set; }
        public Color AlternatingRowColor { get => grid.AlternatingRowsDefaultCellStyle.BackColor; set => grid.AlternatingRowsDefaultCellStyle.BackColor = value; }
        public bool ShowSelfReferenceLines { get; set; }
        public RadScrollBarElement VScrollBar => vbar ?? (vbar = new RadScrollBarElement(grid.VScroll));
        public RadScrollBarElement HScrollBar => hbar ?? (hbar = new RadScrollBarElement(grid.HScroll));
        private RadScrollBarElement vbar, hbar;
        public GridTableElement ViewElement => this;
        public GridViewInfo ViewInfo => grid.MasterView;
        public GridViewTemplate ViewTemplate => grid.MasterTemplate;
        public GridViewRowInfo CurrentRow => grid.CurrentRow;
        public override Font Font { get => grid.Font; set { if (value != null) grid.Font = value; } }
        public override void BeginUpdate() => grid.SuspendLayout();
        public override void EndUpdate() { grid.ResumeLayout(true); grid.Invalidate(); }
        public void ScrollToRow(GridViewRowInfo row) => row?.EnsureVisible();
        public void ScrollToRow(int index) { if (index >= 0 && index < grid.BaseRows.Count) grid.FirstDisplayedScrollingRowIndex = index; }
        /// <summary>
        /// columnIndex is ignored, so only the row is scrolled to; Telerik also scrolls the column
        /// into view.
        /// </summary>
        public void ScrollTo(int rowIndex, int columnIndex) => ScrollToRow(rowIndex);
        public void EnsureRowVisible(GridViewRowInfo row) => row?.EnsureVisible();
        /// <summary>
        /// The column is ignored here; only the row is brought into view.
        /// </summary>
        public void EnsureCellVisible(GridViewRowInfo row, GridViewColumn column) => row?.EnsureVisible();
        /// <summary>
        /// A new detached element is built on each call, whether or not the row is on screen, so
        /// changes made to it are not painted. Telerik returns the element that is painted, or null
        /// when the row is not shown.
        /// </summary>
        public GridRowElement GetRowElement(GridViewRowInfo row) => new GridDataRowElement { grid = grid, RowInfo = row };
        /// <summary>
        /// The cell element is built the same way: it is new on each call, and its Value is read
        /// from the row's cell by the column's name.
        /// </summary>
        public GridCellElement GetCellElement(GridViewRowInfo row, GridViewColumn column) => new GridDataCellElement(column, GetRowElement(row)) { Value = row.Cells[column.Name]?.Value };
        /// <summary>
        /// The action is ignored; every kind of notification only invalidates the grid.
        /// </summary>
        public void Update(GridUINotifyAction action) => grid.Invalidate();
        public void UpdateRows() => grid.Invalidate();
        public void UpdateRows(bool updateLayout) => grid.Invalidate();
        public override void Invalidate() => grid.Invalidate();
    }
    public enum GridUINotifyAction { Reset, DataChanged, RowHeightChanged, StateChanged }

    /// <summary>A scroll bar of the grid (the DataGridView's own scroll bar).</summary>
    public class RadScrollBarElement : RadItem
    {
        private readonly ScrollBar bar;
        public event EventHandler ValueChanged;
        internal RadScrollBarElement(ScrollBar bar) { this.bar = bar; bar.ValueChanged += (s, e) => ValueChanged?.Invoke(this, e); }
        public int Value { get => bar.Value; set => bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value)); }
        public int Minimum { get => bar.Minimum; set => bar.Minimum = value; }
        public int Maximum { get => bar.Maximum; set => bar.Maximum = value; }
        public int LargeChange { get => bar.LargeChange; set => bar.LargeChange = value; }
        public int SmallChange { get => bar.SmallChange; set => bar.SmallChange = value; }
        public new bool IsElementVisible => bar.Visible;
    }

    public class RadGridViewElement : LightVisualElement
    {
        private readonly RadGridView grid;
        internal RadGridViewElement(RadGridView grid) { this.grid = grid; }
        public GridTableElement TableElement => grid.TableElement;
        public GridViewTemplate Template => grid.MasterTemplate;
        public GroupPanelElement GroupPanelElement { get; } = new GroupPanelElement();
        public GridViewRowInfo CurrentRow => grid.CurrentRow;
        public GridViewColumn CurrentColumn => grid.CurrentColumn;
        public RadGridViewNavigator Navigator => new RadGridViewNavigator(grid);
        public bool IsInEditMode => grid.IsCurrentCellInEditMode;
        public override void BeginUpdate() => grid.SuspendLayout();
        public override void EndUpdate() => grid.ResumeLayout(true);
        public bool EndEdit() => grid.EndEdit();
        public bool BeginEdit() => grid.BeginEdit(true);
        public bool CancelEdit() => grid.CancelEdit();
    }
    public class GroupPanelElement : LightVisualElement { }
    public class RadGridViewNavigator
    {
        private readonly RadGridView grid;
        internal RadGridViewNavigator(RadGridView grid) { this.grid = grid; }
        public bool SelectFirstRow() { if (grid.Rows.Count == 0) return false; grid.CurrentRow = grid.Rows[0]; return true; }
        public bool SelectLastRow() { if (grid.Rows.Count == 0) return false; grid.CurrentRow = grid.Rows[grid.Rows.Count - 1]; return true; }
        public bool SelectNextRow(int step) { int i = (grid.CurrentRow?.Index ?? -1) + step; if (i < 0 || i >= grid.Rows.Count) return false; grid.CurrentRow = grid.Rows[i]; return true; }
        public bool SelectPreviousRow(int step) => SelectNextRow(-step);
        public void SelectAll() => grid.SelectAll();
        public void ClearSelection() => grid.ClearSelection();
    }
    #endregion

    #region editors
    public interface IInputEditor
    {
        object Value { get; set; }
        void BeginEdit();
        bool EndEdit();
        RadElement EditorElement { get; }
    }

    /// <summary>The editor of a cell (the grid edits with DataGridView's own editing controls).</summary>
    public abstract class BaseInputEditor : IInputEditor
    {
        private RadElement element;
        public virtual object Value { get; set; }
        public virtual void BeginEdit() { IsInBeginEditMode = true; }
        public virtual bool EndEdit() { IsInBeginEditMode = false; return true; }
        public virtual bool Validate() => true;
        public RadElement EditorElement => element ?? (element = CreateEditorElement());
        protected abstract RadElement CreateEditorElement();
        public bool IsInBeginEditMode { get; private set; }
        public bool IsModified { get; protected set; }
        public object OwnerElement { get; internal set; }
        public virtual Type DataType => typeof(string);
        public event EventHandler ValueChanged;
        public event ValueChangingEventHandler ValueChanging;
        public event CancelEventHandler Validating;
        public event EventHandler Validated;
        protected virtual void OnValueChanged() => ValueChanged?.Invoke(this, EventArgs.Empty);
        protected virtual void OnValueChanging(ValueChangingEventArgs e) => ValueChanging?.Invoke(this, e);
        internal Control hostControl;
    }
    public abstract class BaseGridEditor : BaseInputEditor { }
    public delegate void CommandCellClickEventHandler(object sender, GridViewCellEventArgs e);
    public class RadTextBoxEditor : BaseGridEditor
    {
        protected override RadElement CreateEditorElement() => new RadTextBoxEditorElement();
        public int MaxLength { get; set; }
        public bool Multiline { get; set; }
    }
    public class RadTextBoxEditorElement : RadTextBoxElement { }
    public class RadDropDownListEditor : BaseGridEditor
    {
        protected override RadElement CreateEditorElement() => new RadDropDownListEditorElement();
        public RadDropDownStyle DropDownStyle { get; set; }
    }
    public class RadDropDownListEditorElement : RadDropDownListElement { }
    public class RadDateTimeEditor : BaseGridEditor
    {
        protected override RadElement CreateEditorElement() => new RadDateTimeEditorElement();
        public DateTime MinValue { get; set; } = DateTimePicker.MinimumDateTime;
        public DateTime MaxValue { get; set; } = DateTimePicker.MaximumDateTime;
        public string CustomFormat { get; set; }
        public override Type DataType => typeof(DateTime);
        public bool IsInitalizing { get; internal set; }
    }
    public class RadDateTimeEditorElement : RadDateTimePickerElement { }
    public class GridSpinEditor : BaseGridEditor
    {
        protected override RadElement CreateEditorElement() => new GridSpinEditorElement();
        public int DecimalPlaces { get => ((GridSpinEditorElement)EditorElement).DecimalPlaces; set => ((GridSpinEditorElement)EditorElement).DecimalPlaces = value; }
        public decimal MinValue { get; set; } = decimal.MinValue;
        public decimal MaxValue { get; set; } = decimal.MaxValue;
        public decimal Step { get; set; } = 1;
        public override Type DataType => typeof(decimal);
    }
    public class GridSpinEditorElement : RadSpinElement { }
    public class GridTimePickerEditor : BaseGridEditor
    {
        protected override RadElement CreateEditorElement() => new RadTimePickerElement();
        public override Type DataType => typeof(TimeSpan);
    }
    public class GridColorPickerEditor : BaseGridEditor
    {
        protected override RadElement CreateEditorElement() => new LightVisualElement();
        public override Type DataType => typeof(Color);
    }
    public class GridBrowseEditor : BaseGridEditor
    {
        protected override RadElement CreateEditorElement() => new RadBrowseEditorElement();
    }
    public class RadBrowseEditorElement : RadTextBoxElement
    {
        /// <summary>
        /// DialogType is only stored. Browse always shows BrowseDialog, which starts as an
        /// OpenFileDialog, so setting DialogType does not switch to a folder, save or font dialog
        /// as it does in Telerik.
        /// </summary>
        public BrowseEditorDialogType DialogType { get; set; }
        public CommonDialog BrowseDialog { get; set; } = new OpenFileDialog();
        public event DialogClosedEventHandler DialogClosed;
        /// <summary>Opens the dialog and puts the chosen path in the text.</summary>
        public void Browse()
        {
            var r = BrowseDialog.ShowDialog();
            if (r == DialogResult.OK && BrowseDialog is FileDialog fd) Value = fd.FileName;
            else if (r == DialogResult.OK && BrowseDialog is FolderBrowserDialog fb) Value = fb.SelectedPath;
            DialogClosed?.Invoke(this, new DialogClosedEventArgs(r));
        }
        public RadButtonElement BrowseButton { get; } = new RadButtonElement("...");
        public object Value { get => Text; set => Text = Convert.ToString(value); }
    }
    public enum BrowseEditorDialogType { OpenFileDialog, FolderBrowseDialog, SaveFileDialog, FontDialog }
    public class DialogClosedEventArgs : EventArgs
    {
        public DialogClosedEventArgs(DialogResult result) { DialogResult = result; }
        public DialogResult DialogResult { get; }
    }
    public delegate void DialogClosedEventHandler(object sender, DialogClosedEventArgs e);
    #endregion

    #region event arguments
    public class GridViewCellEventArgsBase : EventArgs
    {
        public GridViewCellEventArgsBase(GridViewRowInfo row, GridViewColumn column) { Row = row; Column = column; }
        public GridViewRowInfo Row { get; }
        public GridViewColumn Column { get; }
        public int RowIndex => Row?.Index ?? -1;
        public int ColumnIndex => Column?.Index ?? -1;
    }
    public class GridViewCellEventArgs : GridViewCellEventArgsBase
    {
        public GridViewCellEventArgs(GridViewRowInfo row, GridViewColumn column, IInputEditor editor) : base(row, column) { ActiveEditor = editor; }
        public IInputEditor ActiveEditor { get; }
        public object Value => Row?.Cells[Column?.Name]?.Value;
    }
    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);
    public class GridViewCellCancelEventArgs : CancelEventArgs
    {
        public GridViewCellCancelEventArgs(GridViewRowInfo row, GridViewColumn column, IInputEditor editor) { Row = row; Column = column; ActiveEditor = editor; }
        public GridViewRowInfo Row { get; }
        public GridViewColumn Column { get; }
        public IInputEditor ActiveEditor { get; }
        public int RowIndex => Row?.Index ?? -1;
        public int ColumnIndex => Column?.Index ?? -1;
    }
    public delegate void GridViewCellCancelEventHandler(object sender, GridViewCellCancelEventArgs e);
    public class CellValidatingEventArgs : GridViewCellCancelEventArgs
    {
        public CellValidatingEventArgs(GridViewRowInfo row, GridViewColumn column, object value, object oldValue, IInputEditor editor) : base(row, column, editor) { Value = value; OldValue = oldValue; }
        public object Value { get; set; }
        public object OldValue { get; }
    }
    public delegate void CellValidatingEventHandler(object sender, CellValidatingEventArgs e);
    public class CellValidatedEventArgs : GridViewCellEventArgsBase
    {
        public CellValidatedEventArgs(GridViewRowInfo row, GridViewColumn column, object value) : base(row, column) { Value = value; }
        public object Value { get; }
    }
    public delegate void CellValidatedEventHandler(object sender, CellValidatedEventArgs e);
    public class CellFormattingEventArgs : GridViewCellEventArgsBase
    {
        public CellFormattingEventArgs(GridCellElement cell) : base(cell.RowInfo, cell.ColumnInfo) { CellElement = cell; }
        public GridCellElement CellElement { get; }
    }
    public delegate void CellFormattingEventHandler(object sender, CellFormattingEventArgs e);
    public class RowFormattingEventArgs : EventArgs
    {
        public RowFormattingEventArgs(GridRowElement row) { RowElement = row; }
        public GridRowElement RowElement { get; }
    }
    public delegate void RowFormattingEventHandler(object sender, RowFormattingEventArgs e);
    public class GridViewRowEventArgs : EventArgs
    {
        public GridViewRowEventArgs(GridViewRowInfo row) { Row = row; }
        public GridViewRowInfo Row { get; }
    }
    public delegate void GridViewRowEventHandler(object sender, GridViewRowEventArgs e);
    public class GridViewRowCancelEventArgs : CancelEventArgs
    {
        public GridViewRowCancelEventArgs(params GridViewRowInfo[] rows) { Rows = rows; }
        public GridViewRowInfo[] Rows { get; }
        public GridViewRowInfo Row => Rows.FirstOrDefault();
    }
    public delegate void GridViewRowCancelEventHandler(object sender, GridViewRowCancelEventArgs e);
    public class GridViewRowsEventArgs : EventArgs
    {
        public GridViewRowsEventArgs(params GridViewRowInfo[] rows) { Rows = rows; }
        public GridViewRowInfo[] Rows { get; }
    }
    public delegate void GridViewRowsEventHandler(object sender, GridViewRowsEventArgs e);
    public class GridViewRowsCancelEventArgs : CancelEventArgs
    {
        public GridViewRowsCancelEventArgs(params GridViewRowInfo[] rows) { Rows = rows; }
        public GridViewRowInfo[] Rows { get; }
    }
    public delegate void GridViewRowsCancelEventHandler(object sender, GridViewRowsCancelEventArgs e);
    public class CurrentRowChangedEventArgs : EventArgs
    {
        public CurrentRowChangedEventArgs(GridViewRowInfo oldRow, GridViewRowInfo newRow) { OldRow = oldRow; CurrentRow = newRow; }
        public GridViewRowInfo OldRow { get; }
        public GridViewRowInfo CurrentRow { get; }
    }
    public delegate void CurrentRowChangedEventHandler(object sender, CurrentRowChangedEventArgs e);
    public class CurrentRowChangingEventArgs : CancelEventArgs
    {
        public CurrentRowChangingEventArgs(GridViewRowInfo oldRow, GridViewRowInfo newRow) { CurrentRow = oldRow; NewRow = newRow; }
        public GridViewRowInfo CurrentRow { get; }
        public GridViewRowInfo NewRow { get; }
    }
    public delegate void CurrentRowChangingEventHandler(object sender, CurrentRowChangingEventArgs e);
    public class CurrentCellChangedEventArgs : EventArgs
    {
        public CurrentCellChangedEventArgs(GridDataCellElement oldCell, GridDataCellElement newCell) { OldCell = oldCell; NewCell = newCell; }
        public GridDataCellElement OldCell { get; }
        public GridDataCellElement NewCell { get; }
    }
    public delegate void CurrentCellChangedEventHandler(object sender, CurrentCellChangedEventArgs e);
    public class ContextMenuOpeningEventArgs : CancelEventArgs
    {
        public ContextMenuOpeningEventArgs(IContextMenuProvider provider, RadDropDownMenu menu) { ContextMenuProvider = provider; ContextMenu = menu; }
        public IContextMenuProvider ContextMenuProvider { get; }
        public RadDropDownMenu ContextMenu { get; set; }
    }
    public delegate void ContextMenuOpeningEventHandler(object sender, ContextMenuOpeningEventArgs e);
    public interface IContextMenuProvider { }
    public class EditorRequiredEventArgs : EventArgs
    {
        public EditorRequiredEventArgs(Type editorType) { EditorType = editorType; }
        public Type EditorType { get; set; }
        public IInputEditor Editor { get; set; }
    }
    public delegate void EditorRequiredEventHandler(object sender, EditorRequiredEventArgs e);
    public class ChildViewExpandingEventArgs : CancelEventArgs
    {
        public ChildViewExpandingEventArgs(GridViewRowInfo parentRow, bool isExpanded) { ParentRow = parentRow; IsExpanded = isExpanded; }
        public GridViewRowInfo ParentRow { get; }
        public bool IsExpanded { get; }
    }
    public delegate void ChildViewExpandingEventHandler(object sender, ChildViewExpandingEventArgs e);
    public class ChildViewExpandedEventArgs : EventArgs
    {
        public ChildViewExpandedEventArgs(GridViewRowInfo parentRow, GridViewRowInfo childRow, bool isExpanded) { ParentRow = parentRow; ChildRow = childRow; IsExpanded = isExpanded; }
        public GridViewRowInfo ParentRow { get; }
        public GridViewRowInfo ChildRow { get; }
        public bool IsExpanded { get; }
    }
    public delegate void ChildViewExpandedEventHandler(object sender, ChildViewExpandedEventArgs e);
    public class GridViewCollectionChangedEventArgs : EventArgs
    {
        public GridViewCollectionChangedEventArgs(GridViewTemplate template, NotifyCollectionChangedAction action, IList newItems, IList oldItems) { GridViewTemplate = template; Action = action; NewItems = newItems; OldItems = oldItems; }
        public GridViewTemplate GridViewTemplate { get; }
        public NotifyCollectionChangedAction Action { get; }
        public IList NewItems { get; }
        public IList OldItems { get; }
        public string PropertyName { get; set; }
    }
    public delegate void GridViewCollectionChangedEventHandler(object sender, GridViewCollectionChangedEventArgs e);
    public class GridViewCollectionChangingEventArgs : CancelEventArgs
    {
        public GridViewCollectionChangingEventArgs(GridViewTemplate template, NotifyCollectionChangedAction action, IList newItems) { GridViewTemplate = template; Action = action; NewItems = newItems; }
        public GridViewTemplate GridViewTemplate { get; }
        public NotifyCollectionChangedAction Action { get; }
        public IList NewItems { get; }
    }
    public delegate void GridViewCollectionChangingEventHandler(object sender, GridViewCollectionChangingEventArgs e);
    public class GridViewCustomFilteringEventArgs : EventArgs
    {
        public GridViewCustomFilteringEventArgs(GridViewTemplate template, GridViewRowInfo row) { Template = template; Row = row; }
        public GridViewTemplate Template { get; }
        public GridViewRowInfo Row { get; }
        public bool Visible { get; set; } = true;
        public bool Handled { get; set; }
    }
    public delegate void GridViewCustomFilteringEventHandler(object sender, GridViewCustomFilteringEventArgs e);
    public class GridViewCustomSortingEventArgs : EventArgs
    {
        public GridViewCustomSortingEventArgs(GridViewTemplate template, GridViewRowInfo row1, GridViewRowInfo row2) { Template = template; Row1 = row1; Row2 = row2; }
        public GridViewTemplate Template { get; }
        public GridViewRowInfo Row1 { get; }
        public GridViewRowInfo Row2 { get; }
        public int SortResult { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void GridViewCustomSortingEventHandler(object sender, GridViewCustomSortingEventArgs e);
    public class GridViewClipboardEventArgs : CancelEventArgs
    {
        public GridViewClipboardEventArgs(bool cancel, string format, DataObject data, GridViewTemplate template) : base(cancel) { Format = format; DataObject = data; Template = template; }
        public string Format { get; }
        public DataObject DataObject { get; }
        public GridViewTemplate Template { get; }
    }
    public delegate void GridViewClipboardEventHandler(object sender, GridViewClipboardEventArgs e);
    public class GridViewSelectionCancelEventArgs : CancelEventArgs
    {
        public GridViewSelectionCancelEventArgs(IEnumerable<GridViewRowInfo> rows) { Rows = rows.ToList(); }
        public IList<GridViewRowInfo> Rows { get; }
    }
    public delegate void GridViewSelectionCancelEventHandler(object sender, GridViewSelectionCancelEventArgs e);
    #endregion
}
