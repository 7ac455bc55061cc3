// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): RadGridView, built on
// DataGridView. Telerik's columns, rows, cells, descriptors and events are mapped onto the
// DataGridView's columns, rows and events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    public class GridViewBindingCompleteEventArgs : EventArgs
    {
        public GridViewBindingCompleteEventArgs(ListChangedType type) { ListChangedType = type; }
        public ListChangedType ListChangedType { get; }
    }
    public delegate void GridViewBindingCompleteEventHandler(object sender, GridViewBindingCompleteEventArgs e);

    public partial class RadGridView : DataGridView
    {
        private readonly ConditionalWeakTable<DataGridViewRow, GridViewRowInfo> wrappers = new ConditionalWeakTable<DataGridViewRow, GridViewRowInfo>();
        private readonly Dictionary<GridViewColumn, GridDataCellElement> cellElements = new Dictionary<GridViewColumn, GridDataCellElement>();
        private readonly GridDataRowElement rowElement = new GridDataRowElement();
        private object dataSource;
        private DataView boundView;
        private int lastRowIndex = -1;
        private GridViewRowInfo lastRow;
        private bool enableFiltering, enableGrouping = true, enableSorting = true, allowEditRow = true, allowAddNewRow = true, readOnly, autoSizeRows;
        private GridViewAutoSizeColumnsMode autoSizeColumnsMode;
        private bool restoringRow;
        private GridViewSelectionMode selectionMode = GridViewSelectionMode.FullRowSelect;
        private readonly Dictionary<string, (int index, GridViewDataColumn column)> retired = new Dictionary<string, (int, GridViewDataColumn)>(StringComparer.OrdinalIgnoreCase);

        #region events
        public new event CellFormattingEventHandler CellFormatting;
        public event CellFormattingEventHandler ViewCellFormatting;
        public event RowFormattingEventHandler RowFormatting;
        public event RowFormattingEventHandler ViewRowFormatting;
        public new event GridViewCellEventHandler CellValueChanged;
        public event ValueChangingEventHandler ValueChanging;
        public event EventHandler ValueChanged;
        public new event GridViewCellEventHandler CellClick;
        public new event GridViewCellEventHandler CellDoubleClick;
        public new event GridViewCellCancelEventHandler CellBeginEdit;
        public new event GridViewCellEventHandler CellEndEdit;
        public new event CellValidatingEventHandler CellValidating;
        public new event CellValidatedEventHandler CellValidated;
        public event GridViewCellEventHandler CellEditorInitialized;
        public event EditorRequiredEventHandler EditorRequired;
        public event CurrentRowChangedEventHandler CurrentRowChanged;
        public event CurrentRowChangingEventHandler CurrentRowChanging;
        public new event CurrentCellChangedEventHandler CurrentCellChanged;
        public event ContextMenuOpeningEventHandler ContextMenuOpening;
        public event CommandCellClickEventHandler CommandCellClick;
        public event GridViewRowCancelEventHandler UserAddingRow;
        public new event GridViewRowEventHandler UserAddedRow;
        public new event GridViewRowCancelEventHandler UserDeletingRow;
        public new event GridViewRowEventHandler UserDeletedRow;
        public event GridViewCollectionChangedEventHandler RowsChanged;
        public event GridViewCollectionChangingEventHandler RowsChanging;
        public new event GridViewBindingCompleteEventHandler DataBindingComplete;
        public event ChildViewExpandingEventHandler ChildViewExpanding;
        public event ChildViewExpandedEventHandler ChildViewExpanded;
        public event GroupSummaryEvaluateEventHandler GroupSummaryEvaluate;
        public event GridViewCustomFilteringEventHandler CustomFiltering;
        public event GridViewCustomSortingEventHandler CustomSorting;
        public event GridViewClipboardEventHandler Copying;
        public event GridViewClipboardEventHandler Pasting;
        public new event System.Windows.Forms.ColumnWidthChangedEventHandler ColumnWidthChanged;
        public new event GridViewRowEventHandler DefaultValuesNeeded;
        public event GridViewRowSourceNeededEventHandler RowSourceNeeded;
        public event GridViewCollectionChangedEventHandler FilterChanged;
        public event GridViewCollectionChangedEventHandler SortChanged;
        public event GridViewCollectionChangedEventHandler GroupByChanged;
        public event GridViewSelectionCancelEventHandler SelectionChanging;
        #endregion

        public RadGridView()
        {
            Columns = new GridViewColumnCollection(this);
            Rows = new GridViewRowCollection(this);
            MasterTemplate = new MasterGridViewTemplate(this);
            MasterView = new GridViewInfo(this);
            TableElement = new GridTableElement(this);
            GridViewElement = new RadGridViewElement(this);
            rowElement.grid = this;
            SortDescriptors.CollectionChanged += (s, e) => { ApplyView(); SortChanged?.Invoke(this, new GridViewCollectionChangedEventArgs(MasterTemplate, e.Action, e.NewItems, e.OldItems)); };
            FilterDescriptors.CollectionChanged += (s, e) => { ApplyView(); FilterChanged?.Invoke(this, new GridViewCollectionChangedEventArgs(MasterTemplate, e.Action, e.NewItems, e.OldItems)); };
            // Adding a group descriptor here only raises GroupByChanged, and Groups below is
            // always a new empty list. Telerik, by contrast, gathers the rows into groups by the
            // descriptors and shows group headers.
            GroupDescriptors.CollectionChanged += (s, e) => GroupByChanged?.Invoke(this, new GridViewCollectionChangedEventArgs(MasterTemplate, e.Action, e.NewItems, e.OldItems));

            base.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            base.MultiSelect = false;
            BackgroundColor = SystemColors.Window;
            RowHeadersWidth = 24;
            AllowUserToResizeRows = false;
            EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            ShowCellToolTips = true;

            base.ColumnAdded += OnDgvColumnAdded;
            base.ColumnRemoved += (s, e) =>
            {
                if (!(e.Column.Tag is GridViewDataColumn c) || !Columns.Contains(c)) return;
                // the DataGridView dropped a column it generated (rebinding): keep the column for when it comes back
                if (c.IsAutoGenerated && !string.IsNullOrEmpty(c.FieldName)) { c.Retire(); retired[c.FieldName] = (Columns.IndexOf(c), c); }
                Columns.internalChange = true; try { Columns.Remove(c); } finally { Columns.internalChange = false; }
            };
            base.CellFormatting += OnDgvCellFormatting;
            base.RowPrePaint += OnDgvRowPrePaint;
            base.CellValueChanged += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) { var a = new GridViewCellEventArgs(Wrap(base.Rows[e.RowIndex]), ColumnOf(e.ColumnIndex), null); ValueChanged?.Invoke(this, EventArgs.Empty); CellValueChanged?.Invoke(this, a); } };
            base.CurrentCellChanged += OnDgvCurrentCellChanged;
            base.CellClick += (s, e) => RaiseCellEvent(CellClick, e.RowIndex, e.ColumnIndex);
            base.CellDoubleClick += (s, e) => RaiseCellEvent(CellDoubleClick, e.RowIndex, e.ColumnIndex);
            base.CellContentClick += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0 || !(base.Columns[e.ColumnIndex] is DataGridViewButtonColumn)) return;
                var row = Wrap(base.Rows[e.RowIndex]); var col = ColumnOf(e.ColumnIndex);
                var sender = new GridCommandCellElement(col, new GridDataRowElement { grid = this, RowInfo = row }) { Value = row.Cells[col.Name]?.Value };
                CommandCellClick?.Invoke(sender, new GridViewCellEventArgs(row, col, null));
            };
            base.CellBeginEdit += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var col = ColumnOf(e.ColumnIndex);
                var req = new EditorRequiredEventArgs((col as GridViewDataColumn)?.GetDefaultEditor().GetType() ?? typeof(RadTextBoxEditor));
                EditorRequired?.Invoke(this, req);
                var a = new GridViewCellCancelEventArgs(Wrap(base.Rows[e.RowIndex]), col, req.Editor);
                CellBeginEdit?.Invoke(this, a);
                e.Cancel = a.Cancel;
            };
            base.EditingControlShowing += (s, e) =>
            {
                var cell = base.CurrentCell;
                if (cell == null || cell.RowIndex < 0) return;
                var col = ColumnOf(cell.ColumnIndex);
                var editor = (col as GridViewDataColumn)?.GetDefaultEditor() ?? new RadTextBoxEditor();
                if (editor is RadTextBoxEditor && e.Control is TextBox tb) ((RadTextBoxElement)editor.EditorElement).AttachTo(tb);
                if (editor is BaseInputEditor bie) bie.hostControl = e.Control;
                ActiveEditor = editor;
                CellEditorInitialized?.Invoke(this, new GridViewCellEventArgs(Wrap(base.Rows[cell.RowIndex]), col, editor));
            };
            base.CellEndEdit += (s, e) => RaiseCellEvent(CellEndEdit, e.RowIndex, e.ColumnIndex);
            base.CellValidating += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0 || CellValidating == null) return;
                var cell = base.Rows[e.RowIndex].Cells[e.ColumnIndex];
                object value = e.FormattedValue;
                if (IsCurrentCellInEditMode && cell.ValueType != null && value is string str && cell.ValueType != typeof(string))
                {
                    try { value = str.Length == 0 ? null : TypeDescriptor.GetConverter(Nullable.GetUnderlyingType(cell.ValueType) ?? cell.ValueType).ConvertFromString(str); } catch (Exception) { }
                }
                else if (!IsCurrentCellInEditMode) value = cell.Value;
                var a = new CellValidatingEventArgs(Wrap(base.Rows[e.RowIndex]), ColumnOf(e.ColumnIndex), value, cell.Value, null);
                CellValidating(this, a);
                e.Cancel = a.Cancel;
            };
            base.CellValidated += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) CellValidated?.Invoke(this, new CellValidatedEventArgs(Wrap(base.Rows[e.RowIndex]), ColumnOf(e.ColumnIndex), base.Rows[e.RowIndex].Cells[e.ColumnIndex].Value)); };
            base.UserAddedRow += (s, e) =>
            {
                // UserAddingRow is raised only after the DataGridView has already added the row,
                // right before UserAddedRow, so setting its Cancel has no effect. In Telerik,
                // UserAddingRow comes before the new row is committed, and cancelling keeps the
                // row out.
                int i = e.Row.Index - 1;
                if (i < 0) return;
                var row = Wrap(base.Rows[i]);
                UserAddingRow?.Invoke(this, new GridViewRowCancelEventArgs(row));
                UserAddedRow?.Invoke(this, new GridViewRowEventArgs(row));
            };
            base.UserDeletingRow += (s, e) => { var a = new GridViewRowCancelEventArgs(Wrap(e.Row)); UserDeletingRow?.Invoke(this, a); e.Cancel = a.Cancel; };
            base.UserDeletedRow += (s, e) => UserDeletedRow?.Invoke(this, new GridViewRowEventArgs(Wrap(e.Row)));
            base.DefaultValuesNeeded += (s, e) => DefaultValuesNeeded?.Invoke(this, new GridViewRowEventArgs(Wrap(e.Row)));
            base.RowsAdded += (s, e) =>
            {
                if (RowsChanged == null) return;
                var rows = Enumerable.Range(e.RowIndex, e.RowCount).Where(i => i < base.Rows.Count && !base.Rows[i].IsNewRow).Select(i => Wrap(base.Rows[i])).ToList();
                if (rows.Count > 0) RowsChanged(this, new GridViewCollectionChangedEventArgs(MasterTemplate, NotifyCollectionChangedAction.Add, rows, null));
            };
            // OldItems is always an empty list here, while Telerik's RowsChanged for a removal
            // lists the rows that were removed.
            base.RowsRemoved += (s, e) => RowsChanged?.Invoke(this, new GridViewCollectionChangedEventArgs(MasterTemplate, NotifyCollectionChangedAction.Remove, null, new List<GridViewRowInfo>()));
            base.DataBindingComplete += (s, e) =>
            {
                RemoveDuplicateGeneratedColumns();
                ApplyCustomFiltering();
                DataBindingComplete?.Invoke(this, new GridViewBindingCompleteEventArgs(e.ListChangedType));
            };
            base.ColumnWidthChanged += (s, e) => ColumnWidthChanged?.Invoke(this, new System.Windows.Forms.ColumnWidthChangedEventArgs(Columns.IndexOf(e.Column.Tag as GridViewDataColumn)));
            base.CellMouseUp += OnDgvCellMouseUp;
            base.DataError += (s, e) => { e.ThrowException = false; };
            base.KeyDown += (s, e) =>
            {
                if (e.Control && e.KeyCode == Keys.C && Copying != null)
                {
                    var a = new GridViewClipboardEventArgs(false, DataFormats.Text, new DataObject(), MasterTemplate);
                    Copying(this, a);
                    if (a.Cancel) e.Handled = true;
                }
                else if (e.Control && e.KeyCode == Keys.V && Pasting != null)
                {
                    var a = new GridViewClipboardEventArgs(false, DataFormats.Text, Clipboard.GetDataObject() as DataObject, MasterTemplate);
                    Pasting(this, a);
                    if (a.Cancel) e.Handled = true;
                }
            };
        }

        protected virtual void CreateChildItems(RadElement parent) { }

        #region structure
        public new GridViewColumnCollection Columns { get; }
        public new GridViewRowCollection Rows { get; }
        public GridViewTemplate MasterTemplate { get; }
        public GridViewInfo MasterView { get; }
        public GridTableElement TableElement { get; }
        public RadGridViewElement GridViewElement { get; }
        public RadGridViewElement GridElement => GridViewElement;
        public RadGridViewNavigator GridNavigator => new RadGridViewNavigator(this);
        public SortDescriptorCollection SortDescriptors { get; } = new SortDescriptorCollection();
        public GroupDescriptorCollection GroupDescriptors { get; } = new GroupDescriptorCollection();
        public FilterDescriptorCollection FilterDescriptors { get; } = new FilterDescriptorCollection();
        public GridViewSummaryRowItemCollection SummaryRowsTop { get; } = new GridViewSummaryRowItemCollection();
        public GridViewSummaryRowItemCollection SummaryRowsBottom { get; } = new GridViewSummaryRowItemCollection();
        public GridViewTemplateCollection Templates => MasterTemplate.Templates;
        public GridViewRelationCollection Relations { get; } = new GridViewRelationCollection();
        /// <summary>
        /// Groups is a new empty list on every read, even with group descriptors set; in Telerik it
        /// holds the data groups of the grouped view.
        /// </summary>
        public IList<DataGroup> Groups => new List<DataGroup>();
        public IList<GridViewRowInfo> ChildRows => Rows.Where(r => r.IsVisible).ToList();
        public IGridViewDefinition ViewDefinition { get => MasterTemplate.ViewDefinition; set => MasterTemplate.ViewDefinition = value; }
        internal DataGridViewRowCollection BaseRows => base.Rows;
        internal DataGridViewColumnCollection BaseColumns => base.Columns;
        internal new ScrollBar VScroll => VerticalScrollBar;
        internal new ScrollBar HScroll => HorizontalScrollBar;
        #endregion

        #region settings (Telerik names → DataGridView settings)
        /// <summary>As in Telerik, the new row is not shown while the grid is read-only.</summary>
        public bool AllowAddNewRow { get => allowAddNewRow; set { allowAddNewRow = value; AllowUserToAddRows = value && !readOnly; } }
        public bool AllowDeleteRow { get => AllowUserToDeleteRows; set => AllowUserToDeleteRows = value; }
        public bool AllowColumnResize { get => AllowUserToResizeColumns; set => AllowUserToResizeColumns = value; }
        public bool AllowEditRow { get => allowEditRow; set { allowEditRow = value; base.ReadOnly = !value; } }
        public new bool ReadOnly { get => base.ReadOnly; set { base.ReadOnly = value; if (!value) allowEditRow = true; readOnly = value; AllowUserToAddRows = allowAddNewRow && !value; } }
        /// <summary>
        /// The setters of EnableFiltering and EnableGrouping only store the flag and change nothing
        /// on screen. In Telerik they turn on the filter row and grouping.
        /// </summary>
        public bool EnableFiltering { get => enableFiltering; set => enableFiltering = value; }
        public bool EnableGrouping { get => enableGrouping; set => enableGrouping = value; }
        public bool EnableSorting { get => enableSorting; set { enableSorting = value; foreach (DataGridViewColumn c in base.Columns) c.SortMode = value && (c.Tag as GridViewColumn)?.AllowSort != false ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable; } }
        public bool EnableCustomFiltering { get => MasterTemplate.EnableCustomFiltering; set { MasterTemplate.EnableCustomFiltering = value; ApplyCustomFiltering(); } }
        /// <summary>
        /// EnableCustomSorting is only stored in the template, and ApplyView sorts without looking
        /// at it. In Telerik, turning it on makes the grid raise CustomSorting to order the rows.
        /// </summary>
        public bool EnableCustomSorting { get => MasterTemplate.EnableCustomSorting; set => MasterTemplate.EnableCustomSorting = value; }
        public bool EnableHotTracking { get; set; } = true;
        public bool EnableAlternatingRowColor
        {
            get => !AlternatingRowsDefaultCellStyle.BackColor.IsEmpty;
            set => AlternatingRowsDefaultCellStyle.BackColor = value ? Color.FromArgb(242, 242, 242) : Color.Empty;
        }
        /// <summary>
        /// ShowGroupPanel, ShowNoDataText and the plain flags that follow up to
        /// AllowAutoSizeColumns are stored values only. In Telerik they show the group panel, the
        /// no-data message, paging and the like.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowGroupPanelScrollbars { get; set; }
        public bool ShowFilteringRow { get => MasterTemplate.ShowFilteringRow; set => MasterTemplate.ShowFilteringRow = value; }
        public bool ShowNoDataText { get; set; } = true;
        public bool ShowRowHeaderColumn { get => RowHeadersVisible; set => RowHeadersVisible = value; }
        public bool ShowColumnHeaders { get => ColumnHeadersVisible; set => ColumnHeadersVisible = value; }
        public bool ShowHeaderCellButtons { get; set; }
        public bool AutoExpandGroups { get; set; }
        public bool AutoGenerateHierarchy { get; set; }
        public bool UseScrollbarsInHierarchy { get; set; }
        public bool EnableKineticScrolling { get; set; }
        public bool EnablePaging { get; set; }
        public RadSortOrder ColumnChooserSortOrder { get; set; }
        public bool AllowAutoSizeColumns { get; set; }
        public IInputEditor ActiveEditor { get; internal set; }
        public bool AutoSizeRows
        {
            get => autoSizeRows;
            set { autoSizeRows = value; AutoSizeRowsMode = value ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None; }
        }
        public new GridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get => autoSizeColumnsMode;
            set { autoSizeColumnsMode = value; base.AutoSizeColumnsMode = value == GridViewAutoSizeColumnsMode.Fill ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
        }
        internal GridViewSelectionMode SelectionMode2
        {
            get => selectionMode;
            set { selectionMode = value; base.SelectionMode = value == GridViewSelectionMode.CellSelect ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect; }
        }
        public new GridViewSelectionMode SelectionMode { get => SelectionMode2; set => SelectionMode2 = value; }
        public GridPrintStyle PrintStyle { get; set; }
        #endregion

        #region data binding
        /// <summary>The bound source as given (a DataTable is shown through its own DataView so sorts and filters can be applied).</summary>
        public new object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                boundView = null;
                viewFilter = viewSort = string.Empty;
                object shown = value;
                if (value is DataTable dt) { boundView = new DataView(dt); shown = boundView; }
                else if (value is DataView dv) { boundView = dv; viewFilter = dv.RowFilter; viewSort = dv.Sort; }
                else if (value is DataSet ds && !string.IsNullOrEmpty(dataMember) && ds.Tables.Contains(dataMember)) { boundView = new DataView(ds.Tables[dataMember]); shown = boundView; }
                lastRow = null; lastRowIndex = -1;
                retired.Clear();
                ApplyView();
                // bind at once (as Telerik does), even before the grid is on a form
                if (shown != null && BindingContext == null) BindingContext = new BindingContext();
                base.DataSource = shown;
                if (shown == null) { base.Rows.Clear(); foreach (var c in Columns.Where(c => c.IsAutoGenerated).ToList()) Columns.Remove(c); }
            }
        }
        /// <summary>The table of a bound DataSet that is shown; the DataGridView is given that table's view itself, so its own DataMember stays empty.</summary>
        public new string DataMember { get => dataMember; set { dataMember = value; if (dataSource is DataSet) DataSource = dataSource; } }
        private string dataMember = string.Empty;

        internal DataTable BoundTable
        {
            get
            {
                if (boundView != null) return boundView.Table;
                if (dataSource is BindingSource bs)
                {
                    if (bs.List is DataView v) return v.Table;
                    if (bs.DataSource is DataTable t) return t;
                }
                return null;
            }
        }

        /// <summary>The filter and sort a DataView had when it was given: the descriptors apply on top of them.</summary>
        private string viewFilter = string.Empty, viewSort = string.Empty;

        /// <summary>Applies the sort and filter descriptors to the bound DataView.</summary>
        private void ApplyView()
        {
            // Without a bound DataView, only the first sort descriptor is applied, through the
            // DataGridView's own sort, and only when there is no source or the source list
            // supports sorting; the filter descriptors then have no effect. Telerik applies every
            // sort and filter descriptor whatever the source.
            if (boundView == null)
            {
                var first = SortDescriptors.FirstOrDefault();
                var col = first == null ? null : Columns[first.PropertyName];
                if (col?.dgv != null && col.dgv.DataGridView == this && (dataSource == null || (dataSource as IBindingList)?.SupportsSorting == true))
                    base.Sort(col.dgv, first.Direction);
                return;
            }
            try
            {
                var sort = string.Join(",", SortDescriptors.Where(s => boundView.Table.Columns.Contains(s.PropertyName)).Select(s => "[" + s.PropertyName + "] " + (s.Direction == ListSortDirection.Ascending ? "ASC" : "DESC")));
                boundView.Sort = sort.Length > 0 ? sort : viewSort;
                var filter = FilterDescriptors.Expression;
                boundView.RowFilter = string.IsNullOrEmpty(filter) ? viewFilter : string.IsNullOrEmpty(viewFilter) ? filter : "(" + viewFilter + ") AND (" + filter + ")";
            }
            catch (Exception) { boundView.RowFilter = viewFilter; }
        }

        /// <summary>With custom filtering on, every row is shown or hidden by the CustomFiltering handler.</summary>
        private void ApplyCustomFiltering()
        {
            if (!MasterTemplate.EnableCustomFiltering || CustomFiltering == null) return;
            CurrencyManager cm = null;
            try { if (base.DataSource != null) cm = (CurrencyManager)BindingContext[base.DataSource, base.DataMember]; } catch (Exception) { }
            cm?.SuspendBinding();
            try
            {
                foreach (DataGridViewRow r in base.Rows)
                {
                    if (r.IsNewRow) continue;
                    var a = new GridViewCustomFilteringEventArgs(MasterTemplate, Wrap(r));
                    CustomFiltering(this, a);
                    if (a.Handled || true) r.Visible = a.Visible;
                }
            }
            finally { cm?.ResumeBinding(); }
        }

        /// <summary>Drops a generated column when a column of the caller already shows the same field.</summary>
        private void RemoveDuplicateGeneratedColumns()
        {
            var explicitFields = new HashSet<string>(Columns.Where(c => !c.IsAutoGenerated && !string.IsNullOrEmpty(c.FieldName)).Select(c => c.FieldName), StringComparer.OrdinalIgnoreCase);
            foreach (var c in Columns.Where(c => c.IsAutoGenerated && explicitFields.Contains(c.FieldName ?? "")).ToList()) Columns.Remove(c);
        }

        private void OnDgvColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            if (e.Column.Tag is GridViewColumn) return;
            if (!string.IsNullOrEmpty(e.Column.DataPropertyName) && retired.TryGetValue(e.Column.DataPropertyName, out var back))
            {
                retired.Remove(e.Column.DataPropertyName);
                back.column.Reattach(e.Column);
                Columns.internalChange = true;
                try { Columns.Insert(Math.Min(back.index, Columns.Count), back.column); } finally { Columns.internalChange = false; }
                return;
            }
            // a column the DataGridView generated from the data source
            GridViewDataColumn col;
            var t = Nullable.GetUnderlyingType(e.Column.ValueType ?? typeof(string)) ?? e.Column.ValueType ?? typeof(string);
            if (e.Column is DataGridViewCheckBoxColumn || t == typeof(bool)) col = new GridViewCheckBoxColumn();
            else if (t == typeof(DateTime)) col = new GridViewDateTimeColumn();
            else if (t == typeof(decimal) || t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(long) || t == typeof(short)) col = new GridViewDecimalColumn { DataType = t };
            else if (e.Column is DataGridViewImageColumn) col = new GridViewImageColumn();
            else col = new GridViewTextBoxColumn();
            col.grid = this;
            col.Adopt(e.Column);
            if (!enableSorting) e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            Columns.internalChange = true;
            try { Columns.Add(col); } finally { Columns.internalChange = false; }
        }

        internal void OnColumnAdded(int index, GridViewDataColumn col)
        {
            col.grid = this;
            var dc = col.Realize();
            if (dc.DataGridView == this) return;
            if (!enableSorting) dc.SortMode = DataGridViewColumnSortMode.NotSortable;
            int at = Math.Min(index, base.Columns.Count);
            base.Columns.Insert(at, dc);
            if (autoSizeColumnsMode == GridViewAutoSizeColumnsMode.Fill) dc.FillWeight = Math.Max(1, col.Width);
        }
        internal void OnColumnRemoved(GridViewDataColumn col)
        {
            if (col.dgv != null && col.dgv.DataGridView == this) base.Columns.Remove(col.dgv);
            cellElements.Remove(col);
            col.grid = null;
        }
        internal GridViewDataColumn ColumnOf(int dgvIndex) => dgvIndex >= 0 && dgvIndex < base.Columns.Count ? base.Columns[dgvIndex].Tag as GridViewDataColumn : null;

        internal GridViewRowInfo Wrap(DataGridViewRow r)
        {
            if (r == null) return null;
            if (r.Index >= 0 && r.Index < base.Rows.Count) r = base.Rows[r.Index];
            lock (wrappers)
            {
                if (!wrappers.TryGetValue(r, out var w))
                {
                    w = r.IsNewRow ? new GridViewNewRowInfo(this, r) : new GridViewDataRowInfo(this, r);
                    w.ViewInfo = MasterView;
                    wrappers.Add(r, w);
                }
                return w;
            }
        }
        internal void Remember(GridViewRowInfo row)
        {
            if (row.dgvRow == null) return;
            lock (wrappers)
            {
                wrappers.Remove(row.dgvRow);
                wrappers.Add(row.dgvRow, row);
            }
        }
        internal int CurrentCellRowIndex() => base.CurrentCell?.RowIndex ?? -1;
        internal void ClearCurrentCellSafe() { try { base.CurrentCell = null; } catch (Exception) { } }
        internal void ResetBindings()
        {
            if (base.DataSource != null) try { ((CurrencyManager)BindingContext[base.DataSource, base.DataMember]).Refresh(); } catch (Exception) { }
        }
        internal void SortByColumn(GridViewColumn column, RadSortOrder order)
        {
            SortDescriptors.Remove(column.FieldName);
            if (order != RadSortOrder.None) SortDescriptors.Add(column.FieldName, order == RadSortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
        }
        #endregion

        #region current row, cell, selection
        public new GridViewRowInfo CurrentRow
        {
            get
            {
                var c = base.CurrentCell;
                if (c == null || c.RowIndex < 0 || c.RowIndex >= base.Rows.Count) return base.CurrentRow != null && base.CurrentRow.Index >= 0 ? Wrap(base.CurrentRow) : null;
                return Wrap(base.Rows[c.RowIndex]);
            }
            set
            {
                if (value == null) { ClearCurrentCellSafe(); return; }
                if (value.dgvRow == null || value.dgvRow.Index < 0 || !value.dgvRow.Visible) return;
                var colIndex = base.CurrentCell?.ColumnIndex ?? -1;
                if (colIndex < 0 || !base.Columns[colIndex].Visible) colIndex = base.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).Select(c => c.Index).DefaultIfEmpty(-1).First();
                if (colIndex < 0) return;
                base.CurrentCell = base.Rows[value.dgvRow.Index].Cells[colIndex];
                if (!MultiSelect) { ClearSelection(); value.dgvRow.Selected = true; }
            }
        }
        public GridViewColumn CurrentColumn
        {
            get => base.CurrentCell == null ? null : ColumnOf(base.CurrentCell.ColumnIndex);
            set
            {
                if (value?.dgv == null || value.dgv.DataGridView != this || !value.dgv.Visible) return;
                int r = base.CurrentCell?.RowIndex ?? (base.Rows.Count > 0 ? 0 : -1);
                if (r >= 0) base.CurrentCell = base.Rows[r].Cells[value.dgv.Index];
            }
        }
        public new GridDataCellElement CurrentCell
        {
            get
            {
                var c = base.CurrentCell;
                if (c == null || c.RowIndex < 0) return null;
                var row = Wrap(base.Rows[c.RowIndex]);
                var col = ColumnOf(c.ColumnIndex);
                return new GridDataCellElement(col, new GridDataRowElement { grid = this, RowInfo = row }) { Value = c.Value, IsCurrent = true };
            }
        }
        public new IList<GridViewRowInfo> SelectedRows
        {
            get
            {
                IEnumerable<DataGridViewRow> rows = base.SelectionMode == DataGridViewSelectionMode.FullRowSelect || base.SelectionMode == DataGridViewSelectionMode.RowHeaderSelect && base.SelectedRows.Count > 0
                    ? base.SelectedRows.Cast<DataGridViewRow>()
                    : base.SelectedCells.Cast<DataGridViewCell>().Where(c => c.RowIndex >= 0).Select(c => c.OwningRow).Distinct();
                return rows.Where(r => !r.IsNewRow).OrderBy(r => r.Index).Select(Wrap).ToList();
            }
        }
        public new IList<GridViewCellInfo> SelectedCells
            => base.SelectedCells.Cast<DataGridViewCell>().Where(c => c.RowIndex >= 0 && !c.OwningRow.IsNewRow)
                .OrderBy(c => c.RowIndex).ThenBy(c => c.OwningColumn.DisplayIndex)
                .Select(c => Wrap(c.OwningRow).Cells[ColumnOf(c.ColumnIndex)]).ToList();

        private void OnDgvCurrentCellChanged(object sender, EventArgs e)
        {
            if (restoringRow) return;
            int idx = base.CurrentCell?.RowIndex ?? -1;
            var newRow = idx >= 0 && idx < base.Rows.Count ? Wrap(base.Rows[idx]) : null;
            var oldRow = lastRow;
            CurrentCellChanged?.Invoke(this, new CurrentCellChangedEventArgs(null, CurrentCell));
            if (idx == lastRowIndex && newRow == oldRow) return;
            if (CurrentRowChanging != null)
            {
                var a = new CurrentRowChangingEventArgs(oldRow, newRow);
                CurrentRowChanging(this, a);
                if (a.Cancel && oldRow?.dgvRow != null && oldRow.dgvRow.Index >= 0)
                {
                    restoringRow = true;
                    try { BeginInvoke(new Action(() => { try { CurrentRow = oldRow; } finally { restoringRow = false; } })); } catch (Exception) { restoringRow = false; }
                    return;
                }
            }
            lastRowIndex = idx; lastRow = newRow;
            CurrentRowChanged?.Invoke(this, new CurrentRowChangedEventArgs(oldRow, newRow));
        }

        private void RaiseCellEvent(GridViewCellEventHandler handler, int rowIndex, int colIndex)
        {
            if (handler == null) return;
            GridViewRowInfo row = rowIndex >= 0 && rowIndex < base.Rows.Count ? Wrap(base.Rows[rowIndex]) : new GridViewTableHeaderRowInfo(MasterView);
            var col = ColumnOf(colIndex);
            GridCellElement sender = rowIndex >= 0 ? (GridCellElement)new GridDataCellElement(col, new GridDataRowElement { grid = this, RowInfo = row }) { Value = col == null ? null : row.Cells[col.Name]?.Value }
                                                   : new GridHeaderCellElement(col, new GridTableHeaderRowElement { grid = this, RowInfo = row });
            handler(sender, new GridViewCellEventArgs(row, col, null));
        }
        #endregion

        #region formatting
        private void OnDgvCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= base.Rows.Count) return;
            var col = ColumnOf(e.ColumnIndex);
            if (col == null) return;
            var dgvRow = base.Rows[e.RowIndex];
            if (!string.IsNullOrEmpty(col.FormatString) && col.FormatString.Contains("{0") && e.Value != null && e.Value != DBNull.Value)
            {
                e.Value = col.FormatValue(e.Value);
                e.FormattingApplied = true;
            }
            if (CellFormatting == null && ViewCellFormatting == null && col.ConditionalFormattingObjectList.Count == 0) return;

            var row = Wrap(dgvRow);
            if (!cellElements.TryGetValue(col, out var cell))
            {
                cell = col is GridViewCommandColumn ? new GridCommandCellElement(col, null) : col is GridViewComboBoxColumn ? new GridComboBoxCellElement(col, null) : new GridDataCellElement(col, null);
                cellElements[col] = cell;
            }
            var re = new GridDataRowElement { grid = this, RowInfo = row };
            cell.Reset();
            cell.RowElement = re;
            cell.ColumnInfo = col;
            var raw = dgvRow.Cells[e.ColumnIndex].Value;
            cell.Value = raw;
            string shown = e.Value is string s ? s : col.FormatValue(e.Value);
            cell.SetValue(RadElement.TextProperty, shown);
            cell.ResetValue(RadElement.TextProperty, ValueResetFlags.Local);
            cell.IsSelected = dgvRow.Selected || dgvRow.Cells[e.ColumnIndex].Selected;
            cell.IsCurrent = base.CurrentCell?.RowIndex == e.RowIndex && base.CurrentCell?.ColumnIndex == e.ColumnIndex;
            cell.IsCurrentRow = base.CurrentCell?.RowIndex == e.RowIndex;
            cell.TextAlignment = col.TextAlignment;

            foreach (var f in col.ConditionalFormattingObjectList.Where(f => f.Enabled))
                if (f.Evaluate(row, col))
                {
                    if (!f.CellBackColor.IsEmpty) e.CellStyle.BackColor = f.CellBackColor;
                    if (!f.CellForeColor.IsEmpty) e.CellStyle.ForeColor = f.CellForeColor;
                    if (f.CellFont != null) e.CellStyle.Font = f.CellFont;
                }

            var args = new CellFormattingEventArgs(cell);
            CellFormatting?.Invoke(this, args);
            ViewCellFormatting?.Invoke(this, args);

            if (cell.DrawFill && cell.HasLocalValue(VisualElement.BackColorProperty)) { e.CellStyle.BackColor = cell.BackColor; e.CellStyle.SelectionBackColor = ControlPaint.Dark(cell.BackColor, 0.1f); }
            if (cell.HasLocalValue(VisualElement.ForeColorProperty)) { e.CellStyle.ForeColor = cell.ForeColor; }
            if (cell.HasLocalValue(VisualElement.FontProperty) && cell.Font != null) e.CellStyle.Font = cell.Font;
            if (cell.TextAlignment != col.TextAlignment) e.CellStyle.Alignment = GridViewColumn.ToDgv(cell.TextAlignment);
            if (cell.HasLocalValue(RadElement.TextProperty) && !(base.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) && !(base.Columns[e.ColumnIndex] is DataGridViewImageColumn))
            {
                e.Value = cell.Text;
                e.FormattingApplied = true;
            }
            if (cell.HasLocalValue(RadItem.ToolTipTextProperty)) dgvRow.Cells[e.ColumnIndex].ToolTipText = cell.ToolTipText;
        }

        private void OnDgvRowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            if (RowFormatting == null && ViewRowFormatting == null) return;
            if (e.RowIndex < 0 || e.RowIndex >= base.Rows.Count) return;
            var dgvRow = base.Rows[e.RowIndex];
            rowElement.Reset();
            rowElement.RowInfo = Wrap(dgvRow);
            var a = new RowFormattingEventArgs(rowElement);
            RowFormatting?.Invoke(this, a);
            ViewRowFormatting?.Invoke(this, a);
            var st = dgvRow.DefaultCellStyle;
            var back = rowElement.DrawFill && rowElement.HasLocalValue(VisualElement.BackColorProperty) ? rowElement.BackColor : Color.Empty;
            var fore = rowElement.HasLocalValue(VisualElement.ForeColorProperty) ? rowElement.ForeColor : Color.Empty;
            var font = rowElement.HasLocalValue(VisualElement.FontProperty) ? rowElement.Font : null;
            if (st.BackColor != back) st.BackColor = back;
            if (st.ForeColor != fore) st.ForeColor = fore;
            if (!Equals(st.Font, font)) st.Font = font;
        }
        #endregion

        #region context menu
        /// <summary>
        /// The default menu built here holds only Copy and Delete Row for data cells, and sorting,
        /// Hide Column and Best Fit for headers. This is a smaller set than Telerik's default
        /// menus, which also offer grouping and the column chooser.
        /// </summary>
        private void OnDgvCellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            var menu = new RadDropDownMenu();
            IContextMenuProvider provider;
            var col = ColumnOf(e.ColumnIndex);
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex >= 0 && base.Rows[e.RowIndex].Cells[e.ColumnIndex].Visible)
                {
                    try { if (!base.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected) base.CurrentCell = base.Rows[e.RowIndex].Cells[e.ColumnIndex]; } catch (Exception) { }
                }
                var row = Wrap(base.Rows[e.RowIndex]);
                provider = new GridDataCellElement(col, new GridDataRowElement { grid = this, RowInfo = row }) { Value = col == null ? null : row.Cells[col.Name]?.Value };
                var copy = new RadMenuItem("Copy");
                copy.Click += (s, a) => { var v = col == null ? null : row.Cells[col.Name]?.Value; if (v != null) Clipboard.SetText(Convert.ToString(v)); };
                menu.Items.Add(copy);
                if (AllowDeleteRow && !base.ReadOnly && !base.Rows[e.RowIndex].IsNewRow)
                {
                    var del = new RadMenuItem("Delete Row");
                    del.Click += (s, a) => { var ca = new GridViewRowCancelEventArgs(row); UserDeletingRow?.Invoke(this, ca); if (!ca.Cancel) { Rows.Remove(row); UserDeletedRow?.Invoke(this, new GridViewRowEventArgs(row)); } };
                    menu.Items.Add(del);
                }
            }
            else
            {
                provider = new GridHeaderCellElement(col, new GridTableHeaderRowElement { grid = this });
                if (col != null && enableSorting && col.AllowSort)
                {
                    var asc = new RadMenuItem("Sort Ascending"); asc.Click += (s, a) => col.SortOrder = RadSortOrder.Ascending;
                    var desc = new RadMenuItem("Sort Descending"); desc.Click += (s, a) => col.SortOrder = RadSortOrder.Descending;
                    var clear = new RadMenuItem("Clear Sorting"); clear.Click += (s, a) => { SortDescriptors.Clear(); };
                    menu.Items.AddRange(asc, desc, clear);
                }
                if (col != null)
                {
                    var hide = new RadMenuItem("Hide Column"); hide.Click += (s, a) => col.IsVisible = false;
                    var fit = new RadMenuItem("Best Fit"); fit.Click += (s, a) => col.BestFit();
                    menu.Items.AddRange(hide, fit);
                }
            }
            var args = new ContextMenuOpeningEventArgs(provider, menu);
            ContextMenuOpening?.Invoke(this, args);
            if (args.Cancel || args.ContextMenu == null || args.ContextMenu.Items.Count == 0) return;
            args.ContextMenu.Show(this, PointToClient(Cursor.Position));
        }
        #endregion

        #region actions
        public void BestFitColumns() => AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        public void BestFitColumns(BestFitColumnMode mode)
        {
            var m = mode == BestFitColumnMode.HeaderCells ? DataGridViewAutoSizeColumnsMode.ColumnHeader
                  : mode == BestFitColumnMode.DisplayedDataCells || mode == BestFitColumnMode.DisplayedCells ? DataGridViewAutoSizeColumnsMode.DisplayedCells
                  : mode == BestFitColumnMode.DataCells ? DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader
                  : DataGridViewAutoSizeColumnsMode.AllCells;
            if (autoSizeColumnsMode == GridViewAutoSizeColumnsMode.Fill) return;
            AutoResizeColumns(m);
        }
        public bool BeginEdit() => base.BeginEdit(true);
        public new bool EndEdit() { try { return base.EndEdit(); } catch (Exception) { return false; } }
        public bool CloseEditor() => EndEdit();
        public new void BeginUpdate() => SuspendLayout();
        public new void EndUpdate() { ResumeLayout(true); Invalidate(); }
        /// <summary>
        /// The performUpdate argument is ignored, and the grid is always laid out again and
        /// repainted.
        /// </summary>
        public void EndUpdate(bool performUpdate) => EndUpdate();
        /// <summary>
        /// ExpandAll, CollapseAll, ExpandAllGroups, CollapseAllGroups and ShowColumnChooser do
        /// nothing in this stub. Telerik expands or collapses the hierarchy rows and groups, and
        /// opens the column chooser dialog.
        /// </summary>
        public void ExpandAll() { }
        public void CollapseAll() { }
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void ShowColumnChooser() { }
        public void LoadFrom(IDataReader reader) => MasterTemplate.LoadFrom(reader);

        /// <summary>Saves the columns' order, width and visibility and the sort/group/filter descriptors as XML.</summary>
        public void SaveLayout(string fileName) { using (var s = File.Create(fileName)) SaveLayout(s); }
        /// <summary>
        /// The layout is written in an XML shape of this stub's own: column name, field, header,
        /// width, visibility and display index, plus the sort, group and filter descriptors. This
        /// is not the format Telerik's SaveLayout writes.
        /// </summary>
        public void SaveLayout(Stream stream)
        {
            var doc = new XElement("RadGridView",
                new XElement("Columns", Columns.Select(c => new XElement("Column",
                    new XAttribute("Name", c.Name ?? ""), new XAttribute("FieldName", c.FieldName ?? ""), new XAttribute("HeaderText", c.HeaderText ?? ""),
                    new XAttribute("Width", c.Width), new XAttribute("IsVisible", c.IsVisible), new XAttribute("DisplayIndex", c.dgv?.DisplayIndex ?? c.Index)))),
                new XElement("SortDescriptors", SortDescriptors.Select(s => new XElement("Sort", new XAttribute("PropertyName", s.PropertyName ?? ""), new XAttribute("Direction", s.Direction)))),
                new XElement("GroupDescriptors", GroupDescriptors.Select(g => new XElement("Group", g.GroupNames.Select(s => new XElement("Sort", new XAttribute("PropertyName", s.PropertyName ?? ""), new XAttribute("Direction", s.Direction)))))),
                new XElement("FilterDescriptors", FilterDescriptors.Select(f => new XElement("Filter", new XAttribute("PropertyName", f.PropertyName ?? ""), new XAttribute("Operator", f.Operator), new XAttribute("Value", Convert.ToString(f.Value) ?? "")))));
            doc.Save(stream);
        }
        public void LoadLayout(string fileName) { using (var s = File.OpenRead(fileName)) LoadLayout(s); }
        public void LoadLayout(Stream stream)
        {
            var doc = XElement.Load(stream);
            foreach (var x in doc.Element("Columns")?.Elements("Column") ?? Enumerable.Empty<XElement>())
            {
                var c = Columns[(string)x.Attribute("Name")];
                if (c == null) continue;
                c.Width = (int?)x.Attribute("Width") ?? c.Width;
                c.IsVisible = (bool?)x.Attribute("IsVisible") ?? c.IsVisible;
                c.HeaderText = (string)x.Attribute("HeaderText") ?? c.HeaderText;
                var di = (int?)x.Attribute("DisplayIndex");
                if (di.HasValue && c.dgv != null && di.Value < base.Columns.Count) c.dgv.DisplayIndex = di.Value;
            }
            SortDescriptors.BeginUpdate();
            SortDescriptors.Clear();
            foreach (var x in doc.Element("SortDescriptors")?.Elements("Sort") ?? Enumerable.Empty<XElement>())
                SortDescriptors.Add((string)x.Attribute("PropertyName"), (ListSortDirection)Enum.Parse(typeof(ListSortDirection), (string)x.Attribute("Direction")));
            SortDescriptors.EndUpdate();
            GroupDescriptors.Clear();
            foreach (var x in doc.Element("GroupDescriptors")?.Elements("Group") ?? Enumerable.Empty<XElement>())
                GroupDescriptors.Add(new GroupDescriptor(x.Elements("Sort").Select(s => new SortDescriptor((string)s.Attribute("PropertyName"), (ListSortDirection)Enum.Parse(typeof(ListSortDirection), (string)s.Attribute("Direction")))).ToArray()));
            FilterDescriptors.BeginUpdate();
            FilterDescriptors.Clear();
            foreach (var x in doc.Element("FilterDescriptors")?.Elements("Filter") ?? Enumerable.Empty<XElement>())
                FilterDescriptors.Add((string)x.Attribute("PropertyName"), (FilterOperator)Enum.Parse(typeof(FilterOperator), (string)x.Attribute("Operator")), (string)x.Attribute("Value"));
            FilterDescriptors.EndUpdate();
        }

        /// <summary>Prints the visible rows as a table.</summary>
        public void Print() => Print(false, null);
        public void Print(bool showPrinterSettings) => Print(showPrinterSettings, null);
        /// <summary>
        /// Printing ignores PrintStyle and draws a plain table of header texts and formatted cell
        /// values, scaled down to the page width. Telerik's printing follows the grid's PrintStyle,
        /// including fonts, fit mode, grouping, summaries and hidden columns.
        /// </summary>
        public void Print(bool showPrinterSettings, RadPrintDocument document)
        {
            var doc = document ?? new RadPrintDocument();
            doc.AssociatedObject = this;
            if (showPrinterSettings) using (var d = new PrintDialog { Document = doc }) if (d.ShowDialog(this) != DialogResult.OK) return;
            doc.Print();
        }
        public void PrintPreview() => PrintPreview(null);
        public void PrintPreview(RadPrintDocument document)
        {
            var doc = document ?? new RadPrintDocument();
            doc.AssociatedObject = this;
            using (var p = new PrintPreviewDialog { Document = doc }) p.ShowDialog(this);
        }

        /// <summary>Draws the visible columns and rows, page by page.</summary>
        internal void PrintPage(System.Drawing.Printing.PrintPageEventArgs e, ref int nextRow)
        {
            var cols = base.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            var area = e.MarginBounds;
            int total = cols.Sum(c => c.Width);
            float scale = total > area.Width ? (float)area.Width / total : 1f;
            float y = area.Top;
            using (var bold = new Font(Font, FontStyle.Bold))
            {
                float x = area.Left;
                foreach (var c in cols) { e.Graphics.DrawString(c.HeaderText, bold, Brushes.Black, new RectangleF(x, y, c.Width * scale, 20)); x += c.Width * scale; }
                y += 22;
                while (nextRow < base.Rows.Count)
                {
                    var r = base.Rows[nextRow];
                    if (r.IsNewRow || !r.Visible) { nextRow++; continue; }
                    if (y + 20 > area.Bottom) { e.HasMorePages = true; return; }
                    x = area.Left;
                    foreach (var c in cols)
                    {
                        var cell = r.Cells[c.Index];
                        e.Graphics.DrawString(Convert.ToString(cell.FormattedValue), Font, Brushes.Black, new RectangleF(x, y, c.Width * scale, 20));
                        x += c.Width * scale;
                    }
                    y += 20; nextRow++;
                }
            }
            e.HasMorePages = false;
        }
        #endregion
    }

    public class GridPrintStyle
    {
        public ChildViewPrintMode ChildViewPrintMode { get; set; }
        public bool PrintHeaderOnEachPage { get; set; } = true;
        public PrintFitWidthMode FitWidthMode { get; set; }
        public bool PrintGrouping { get; set; }
        public bool PrintSummaries { get; set; }
        public bool PrintHiddenColumns { get; set; }
        public bool PrintHierarchy { get; set; }
        public bool PrintAllPages { get; set; } = true;
        public Font CellFont { get; set; }
        public Font HeaderCellFont { get; set; }
        public Color HeaderCellBackColor { get; set; }
    }
    public enum PrintFitWidthMode { NoFit, FitPageWidth, NoFitCentered }
    public enum ChildViewPrintMode { PrintFirstView, SelectViewToPrint, PrintCurrentlyActiveView }

    /// <summary>A print document that prints the grid it is given.</summary>
    public class RadPrintDocument : System.Drawing.Printing.PrintDocument
    {
        private int nextRow;
        public object AssociatedObject { get; set; }
        public bool IsPrinting { get; private set; }
        public System.Drawing.Printing.Margins Margins { get => DefaultPageSettings.Margins; set => DefaultPageSettings.Margins = value; }
        public string MiddleHeader { get => HeaderMiddleText; set => HeaderMiddleText = value; }
        protected override void OnEndPrint(System.Drawing.Printing.PrintEventArgs e) { IsPrinting = false; base.OnEndPrint(e); }
        public string HeaderMiddleText { get; set; }
        public string HeaderLeftText { get; set; }
        public string HeaderRightText { get; set; }
        public string FooterMiddleText { get; set; }
        public string FooterLeftText { get; set; }
        public string FooterRightText { get; set; }
        public bool Landscape { get => DefaultPageSettings.Landscape; set => DefaultPageSettings.Landscape = value; }
        public Font HeaderFont { get; set; }
        public Font FooterFont { get; set; }
        public int HeaderHeight { get; set; }
        public int FooterHeight { get; set; }
        protected override void OnBeginPrint(System.Drawing.Printing.PrintEventArgs e) { nextRow = 0; IsPrinting = true; base.OnBeginPrint(e); }
        /// <summary>
        /// Only HeaderMiddleText is drawn here. The left and right header texts, the footer texts,
        /// FooterFont and the header and footer heights are kept but never printed, unlike
        /// Telerik's RadPrintDocument, which prints them.
        /// </summary>
        protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (!string.IsNullOrEmpty(HeaderMiddleText)) e.Graphics.DrawString(HeaderMiddleText, HeaderFont ?? Control.DefaultFont, Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Top - 30);
            if (AssociatedObject is RadGridView g) g.PrintPage(e, ref nextRow);
        }
    }
}
