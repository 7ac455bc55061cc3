// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): grid rows and cells. A row
// wraps the DataGridViewRow that shows it; its cells read and write that row's cells.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    public class GridViewRowInfo : IHierarchicalRow
    {
        internal DataGridViewRow dgvRow;
        internal RadGridView grid;
        private object detachedDataItem;
        private readonly Dictionary<string, object> detachedValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private GridViewCellInfoCollection cells;
        private readonly Dictionary<string, object> tags = new Dictionary<string, object>();

        public GridViewRowInfo(GridViewInfo viewInfo) { ViewInfo = viewInfo; grid = viewInfo?.Grid; }
        internal GridViewRowInfo(RadGridView grid, DataGridViewRow row) { this.grid = grid; dgvRow = row; }

        public GridViewCellInfoCollection Cells => cells ?? (cells = new GridViewCellInfoCollection(this));
        public object DataBoundItem => dgvRow != null && dgvRow.Index >= 0 ? dgvRow.DataBoundItem : detachedDataItem;
        public int Index => dgvRow?.Index ?? -1;
        public object Tag { get; set; }
        public bool IsCurrent
        {
            get => grid != null && dgvRow != null && grid.CurrentCellRowIndex() == dgvRow.Index && dgvRow.Index >= 0;
            set { if (value && grid != null && dgvRow != null && dgvRow.Index >= 0) grid.CurrentRow = this; }
        }
        public bool IsSelected
        {
            get => dgvRow != null && dgvRow.Index >= 0 && dgvRow.Selected;
            set { if (dgvRow != null && dgvRow.Index >= 0) dgvRow.Selected = value; }
        }
        public bool IsVisible
        {
            get => dgvRow == null || dgvRow.Index < 0 || dgvRow.Visible;
            set
            {
                if (dgvRow == null || dgvRow.Index < 0) return;
                if (!value && grid != null && grid.CurrentCellRowIndex() == dgvRow.Index) grid.ClearCurrentCellSafe();
                dgvRow.Visible = value;
            }
        }
        public bool IsExpanded { get; set; }
        public bool IsPinned { get => dgvRow?.Frozen ?? false; set { if (dgvRow != null) dgvRow.Frozen = value; } }
        public PinnedRowPosition PinPosition { get; set; }
        public bool IsModified { get; internal set; }
        public bool IsOdd => Index % 2 == 1;
        public bool IsAttached => dgvRow != null && dgvRow.Index >= 0;
        public bool AllowResize { get; set; } = true;
        public int Height { get => dgvRow?.Height ?? 22; set { if (dgvRow != null) dgvRow.Height = Math.Max(dgvRow.MinimumHeight, value); } }
        public int MaxHeight { get; set; }
        public int MinHeight { get => dgvRow?.MinimumHeight ?? 2; set { if (dgvRow != null) dgvRow.MinimumHeight = Math.Max(2, value); } }
        public string ErrorText { get => dgvRow?.ErrorText ?? ""; set { if (dgvRow != null) dgvRow.ErrorText = value; } }
        public GridViewInfo ViewInfo { get; internal set; }
        public GridViewTemplate ViewTemplate => grid?.MasterTemplate;
        /// <summary>
        /// HierarchyLevel is always 0 in this stub, even for rows of a child template, where
        /// Telerik gives their nesting depth.
        /// </summary>
        public int HierarchyLevel => 0;
        public virtual bool HasChildRows() => ChildRows.Count > 0;
        public GridViewChildRowCollection ChildRows { get; } = new GridViewChildRowCollection();
        /// <summary>
        /// Parent is always null here; in Telerik a row in a child view returns the row that owns
        /// that view.
        /// </summary>
        public GridViewRowInfo Parent => null;
        IHierarchicalRow IHierarchicalRow.Parent => Parent;
        /// <summary>
        /// Group is always null in this stub, whereas Telerik returns the DataGroup that holds the
        /// row when the grid is grouped.
        /// </summary>
        public GridViewGroupRowInfo Group => null;
        public RadGridView GridViewControl => grid;

        public void Delete()
        {
            if (grid != null && dgvRow != null && dgvRow.Index >= 0) grid.Rows.Remove(this);
        }
        public void InvalidateRow() { if (grid != null && dgvRow != null && dgvRow.Index >= 0) grid.InvalidateRow(dgvRow.Index); }
        public void EnsureVisible() { if (grid != null && dgvRow != null && dgvRow.Index >= 0 && dgvRow.Visible) grid.FirstDisplayedScrollingRowIndex = dgvRow.Index; }
        /// <summary>
        /// The expand argument is ignored, and the call only scrolls as EnsureVisible() does;
        /// Telerik can also expand the parents of the row so that it comes into view.
        /// </summary>
        public void EnsureVisible(bool expand) => EnsureVisible();

        internal object GetValue(GridViewColumn col, string name)
        {
            if (dgvRow != null && col?.dgv != null && col.dgv.DataGridView != null && dgvRow.Index >= 0) return dgvRow.Cells[col.dgv.Index].Value;
            if (detachedValues.TryGetValue(name, out var v)) return v;
            if (detachedDataItem != null) return ListBinding.GetMember(detachedDataItem, col?.FieldName ?? name);
            return null;
        }
        internal void SetValue(GridViewColumn col, string name, object value)
        {
            if (dgvRow != null && col?.dgv != null && col.dgv.DataGridView != null && dgvRow.Index >= 0)
            {
                var cell = dgvRow.Cells[col.dgv.Index];
                cell.Value = value;
                return;
            }
            detachedValues[name] = value;
        }
        internal IEnumerable<KeyValuePair<string, object>> DetachedValues => detachedValues;
        internal void SetDetachedItem(object o) { detachedDataItem = o; }
    }

    public enum PinnedRowPosition { Top, Bottom, None }

    public class GridViewDataRowInfo : GridViewRowInfo
    {
        public GridViewDataRowInfo(GridViewInfo viewInfo) : base(viewInfo) { }
        internal GridViewDataRowInfo(RadGridView grid, DataGridViewRow row) : base(grid, row) { }
    }
    public class GridViewHierarchyRowInfo : GridViewDataRowInfo
    {
        public GridViewHierarchyRowInfo(GridViewInfo viewInfo) : base(viewInfo) { }
        internal GridViewHierarchyRowInfo(RadGridView grid, DataGridViewRow row) : base(grid, row) { }
        public GridViewInfo ActiveView { get; set; }
        public IList<GridViewInfo> Views { get; } = new List<GridViewInfo>();
    }
    public class GridViewNewRowInfo : GridViewDataRowInfo
    {
        public GridViewNewRowInfo(GridViewInfo viewInfo) : base(viewInfo) { }
        internal GridViewNewRowInfo(RadGridView grid, DataGridViewRow row) : base(grid, row) { }
    }
    public class GridViewSystemRowInfo : GridViewRowInfo { public GridViewSystemRowInfo(GridViewInfo viewInfo) : base(viewInfo) { } }
    public class GridViewFilteringRowInfo : GridViewSystemRowInfo { public GridViewFilteringRowInfo(GridViewInfo viewInfo) : base(viewInfo) { } }
    public class GridViewTableHeaderRowInfo : GridViewSystemRowInfo { public GridViewTableHeaderRowInfo(GridViewInfo viewInfo) : base(viewInfo) { } }
    public class GridViewSearchRowInfo : GridViewSystemRowInfo { public GridViewSearchRowInfo(GridViewInfo viewInfo) : base(viewInfo) { } }
    public class GridViewSummaryRowInfo : GridViewSystemRowInfo { public GridViewSummaryRowInfo(GridViewInfo viewInfo) : base(viewInfo) { } }
    public class GridViewDetailsRowInfo : GridViewRowInfo
    {
        public GridViewDetailsRowInfo(GridViewInfo viewInfo) : base(viewInfo) { }
        public GridViewHierarchyRowInfo Owner { get; internal set; }
    }
    public class GridViewGroupRowInfo : GridViewRowInfo
    {
        public GridViewGroupRowInfo(GridViewInfo viewInfo) : base(viewInfo) { }
        public string HeaderText { get; set; }
        public object Key => Group?.Key;
        public new DataGroup Group { get; internal set; }
        public void Expand() => IsExpanded = true;
        public void Collapse() => IsExpanded = false;
        public override bool HasChildRows() => ChildRows.Count > 0;
    }

    public class GridViewChildRowCollection : Collection<GridViewRowInfo> { }

    /// <summary>A group of rows (grouping is kept as settings; the DataGridView shows rows ungrouped).</summary>
    public class DataGroup : IEnumerable<GridViewRowInfo>
    {
        /// <summary>
        /// No code in this stub adds to this list, so ItemCount is always 0 and enumerating the
        /// group gives no rows; in Telerik a group lists the rows it holds.
        /// </summary>
        private readonly List<GridViewRowInfo> rows = new List<GridViewRowInfo>();
        public object Key { get; internal set; }
        public string Header { get; set; }
        public bool IsExpanded { get; set; } = true;
        public int ItemCount => rows.Count;
        public DataGroup Parent { get; internal set; }
        public GridViewGroupRowInfo GroupRow { get; internal set; }
        public GroupDescriptor GroupDescriptor { get; internal set; }
        public int Level { get; internal set; }
        public void Expand() => IsExpanded = true;
        public void Collapse() => IsExpanded = false;
        /// <summary>
        /// The argument is ignored here, so child groups are not expanded or collapsed along with
        /// this one, as Telerik does when it is true.
        /// </summary>
        public void Expand(bool expandChildren) => Expand();
        public void Collapse(bool collapseChildren) => Collapse();
        public IEnumerator<GridViewRowInfo> GetEnumerator() => rows.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
    public class GroupCollection : ReadOnlyCollection<DataGroup>
    {
        public GroupCollection(IList<DataGroup> list) : base(list) { }
    }

    /// <summary>The cell of a row in a column.</summary>
    public class GridViewCellInfo
    {
        private readonly GridViewRowInfo row;
        private readonly GridViewColumn column;
        private readonly string name;
        internal GridViewCellInfo(GridViewRowInfo row, GridViewColumn column, string name) { this.row = row; this.column = column; this.name = name ?? column?.Name; }
        public GridViewRowInfo RowInfo => row;
        public GridViewColumn ColumnInfo => column;
        public object Value { get => row.GetValue(column, name); set => row.SetValue(column, name, value); }
        public object Tag
        {
            get => Dgv?.Tag;
            set { if (Dgv != null) Dgv.Tag = value; }
        }
        public string ErrorText { get => Dgv?.ErrorText ?? ""; set { if (Dgv != null) Dgv.ErrorText = value; } }
        public string ToolTipText { get => Dgv?.ToolTipText ?? ""; set { if (Dgv != null) Dgv.ToolTipText = value; } }
        public bool ReadOnly { get => Dgv?.ReadOnly ?? false; set { if (Dgv != null) Dgv.ReadOnly = value; } }
        public bool IsSelected { get => Dgv?.Selected ?? false; set { if (Dgv != null) Dgv.Selected = value; } }
        public bool IsCurrent => Dgv != null && Dgv.DataGridView?.CurrentCell == Dgv;
        public int ColumnIndex => column?.Index ?? -1;
        public int RowIndex => row.Index;
        public GridViewCellStyle Style => style ?? (style = new GridViewCellStyle(this));
        private GridViewCellStyle style;
        public void BeginEdit() { var d = Dgv; if (d != null) { d.DataGridView.CurrentCell = d; d.DataGridView.BeginEdit(true); } }
        public void EnsureVisible() { var d = Dgv; if (d?.DataGridView != null && d.Visible) d.DataGridView.CurrentCell = d; }
        internal DataGridViewCell Dgv => row.dgvRow != null && row.dgvRow.Index >= 0 && column?.dgv?.DataGridView != null ? row.dgvRow.Cells[column.dgv.Index] : null;
        public override string ToString() => Convert.ToString(Value);
    }

    /// <summary>The look of a single cell (kept in the DataGridViewCell's own style).</summary>
    public class GridViewCellStyle
    {
        private readonly GridViewCellInfo cell;
        internal GridViewCellStyle(GridViewCellInfo cell) { this.cell = cell; }
        private DataGridViewCellStyle S => cell.Dgv?.Style;
        public Color BackColor { get => S?.BackColor ?? Color.Empty; set { if (S != null) S.BackColor = value; } }
        public Color ForeColor { get => S?.ForeColor ?? Color.Empty; set { if (S != null) S.ForeColor = value; } }
        public Font Font { get => S?.Font; set { if (S != null) S.Font = value; } }
        public bool CustomizeFill { get; set; }
        public bool DrawFill { get; set; }
        public GradientStyles GradientStyle { get; set; }
        public bool CustomizeBorder { get; set; }
        public Color BorderColor { get; set; }
        public void Reset() { if (cell.Dgv != null) cell.Dgv.Style = new DataGridViewCellStyle(); }
    }

    public class GridViewCellInfoCollection : IEnumerable<GridViewCellInfo>
    {
        private readonly GridViewRowInfo row;
        internal GridViewCellInfoCollection(GridViewRowInfo row) { this.row = row; }
        private IList<GridViewDataColumn> Columns => row.grid?.Columns ?? (IList<GridViewDataColumn>)new GridViewDataColumn[0];
        public int Count => row.grid != null ? row.grid.Columns.Count : row.DetachedValues.Count();
        public GridViewCellInfo this[int index]
        {
            get
            {
                var cols = Columns;
                if (index < 0 || index >= cols.Count) throw new ArgumentOutOfRangeException(nameof(index));
                return new GridViewCellInfo(row, cols[index], null);
            }
        }
        public GridViewCellInfo this[string name]
        {
            get
            {
                var col = row.grid?.Columns[name];
                if (col == null && row.grid != null) return null;
                return new GridViewCellInfo(row, col, name);
            }
        }
        public GridViewCellInfo this[GridViewColumn column] => new GridViewCellInfo(row, column, column?.Name);
        public IEnumerator<GridViewCellInfo> GetEnumerator()
        {
            if (row.grid == null) return row.DetachedValues.Select(kv => new GridViewCellInfo(row, null, kv.Key)).GetEnumerator();
            return Columns.Select(c => new GridViewCellInfo(row, c, null)).ToList().GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The rows of a grid (the DataGridView's rows, wrapped; the new-row line is left out), or of a
    /// template that is not shown (a plain list).</summary>
    public class GridViewRowCollection : IList<GridViewRowInfo>, IReadOnlyList<GridViewRowInfo>
    {
        private readonly RadGridView grid;
        private readonly GridViewTemplate template;
        private readonly List<GridViewRowInfo> list;
        internal GridViewRowCollection(RadGridView grid) { this.grid = grid; }
        internal GridViewRowCollection(GridViewTemplate template) { this.template = template; list = new List<GridViewRowInfo>(); }
        private DataGridViewRowCollection R => grid.BaseRows;
        public int Count => list != null ? list.Count : R.Count - (grid.AllowUserToAddRows && R.Count > 0 && R[R.Count - 1].IsNewRow ? 1 : 0);
        public bool IsReadOnly => false;
        public GridViewRowInfo this[int index]
        {
            get
            {
                if (list != null) return list[index];
                if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException(nameof(index));
                return grid.Wrap(R[index]);
            }
            set { if (list != null) list[index] = value; else throw new NotSupportedException(); }
        }

        /// <summary>Adds a row with the values in column order (to the bound table, when there is one).</summary>
        public GridViewRowInfo Add(params object[] values)
        {
            if (list != null)
            {
                var r = new GridViewDataRowInfo(new GridViewInfo(template));
                for (int i = 0; i < values.Length && i < template.Columns.Count; i++) r.SetValue(null, template.Columns[i].Name, values[i]);
                list.Add(r);
                return r;
            }
            var table = grid.BoundTable;
            if (table != null)
            {
                var dr = table.NewRow();
                for (int i = 0; i < values.Length && i < grid.Columns.Count; i++)
                {
                    var f = grid.Columns[i].FieldName;
                    if (f != null && table.Columns.Contains(f)) dr[f] = values[i] ?? DBNull.Value;
                }
                table.Rows.Add(dr);
                return FindByDataRow(dr);
            }
            if (grid.DataSource is IBindingList bl)
            {
                var o = bl.AddNew();
                if (o is ICancelAddNew can) can.EndNew(bl.Count - 1);
                return this.LastOrDefault();
            }
            var cells = new object[grid.BaseColumns.Count];
            for (int i = 0; i < values.Length && i < grid.Columns.Count; i++)
            {
                var dc = grid.Columns[i].dgv;
                if (dc != null) cells[dc.Index] = values[i];
            }
            int idx = R.Add(cells);
            return grid.Wrap(R[idx]);
        }
        public void Add(GridViewRowInfo row)
        {
            if (row == null) return;
            if (list != null) { list.Add(row); return; }
            var values = grid.Columns.Select(c => row.GetValue(c, c.Name)).ToArray();
            var added = Add(values);
            if (added != null) { added.Tag = row.Tag; row.dgvRow = added.dgvRow; row.grid = grid; grid.Remember(row); }
        }
        public GridViewDataRowInfo AddNew()
        {
            if (list != null) { var n = NewRow(); list.Add(n); return n; }
            var r = Add(new object[0]);
            if (r != null) grid.CurrentRow = r;
            return r as GridViewDataRowInfo;
        }
        public GridViewDataRowInfo NewRow() => new GridViewDataRowInfo(grid != null ? grid.MasterView : new GridViewInfo(template));
        public void Insert(int index, GridViewRowInfo row)
        {
            if (list != null) { list.Insert(index, row); return; }
            var table = grid.BoundTable;
            if (table != null)
            {
                var dr = table.NewRow();
                foreach (var c in grid.Columns) if (c.FieldName != null && table.Columns.Contains(c.FieldName)) dr[c.FieldName] = row.GetValue(c, c.Name) ?? DBNull.Value;
                table.Rows.InsertAt(dr, index);
                return;
            }
            var cells = new object[grid.BaseColumns.Count];
            foreach (var c in grid.Columns) if (c.dgv != null) cells[c.dgv.Index] = row.GetValue(c, c.Name);
            R.Insert(index, cells);
            row.dgvRow = R[index]; row.grid = grid; grid.Remember(row);
        }
        public bool Remove(GridViewRowInfo row)
        {
            if (list != null) return list.Remove(row);
            if (row?.dgvRow == null || row.dgvRow.Index < 0 || row.dgvRow.IsNewRow) return false;
            if (row.dgvRow.DataBoundItem is DataRowView drv) { drv.Row.Delete(); if (drv.Row.RowState != DataRowState.Detached) drv.Row.Table.AcceptChanges(); return true; }
            // A row bound to an item of a list: the item leaves the list (Mono's grid keeps bound rows it is told to remove).
            if (row.dgvRow.DataBoundItem != null && grid.DataSource is IList bound && !bound.IsReadOnly && !bound.IsFixedSize) { bound.Remove(row.dgvRow.DataBoundItem); if (!(bound is IBindingList)) grid.ResetBindings(); return true; }
            R.Remove(row.dgvRow);
            return true;
        }
        public void RemoveAt(int index) => Remove(this[index]);
        public void Clear()
        {
            if (list != null) { list.Clear(); return; }
            var table = grid.BoundTable;
            if (table != null) { table.Rows.Clear(); return; }
            if (grid.DataSource is IList l && !l.IsReadOnly && !l.IsFixedSize) { l.Clear(); grid.ResetBindings(); return; }
            if (grid.DataSource == null) R.Clear();
        }
        public bool Contains(GridViewRowInfo row) => list != null ? list.Contains(row) : row?.dgvRow != null && row.dgvRow.Index >= 0 && row.grid == grid;
        public int IndexOf(GridViewRowInfo row) => list != null ? list.IndexOf(row) : Contains(row) ? row.dgvRow.Index : -1;
        public void CopyTo(GridViewRowInfo[] array, int arrayIndex) { foreach (var r in this) array[arrayIndex++] = r; }
        public IEnumerator<GridViewRowInfo> GetEnumerator()
        {
            if (list != null) { foreach (var r in list.ToList()) yield return r; yield break; }
            int n = Count; for (int i = 0; i < n && i < R.Count; i++) yield return grid.Wrap(R[i]);
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        void ICollection<GridViewRowInfo>.Add(GridViewRowInfo item) => Add(item);
        public void ForEach(Action<GridViewRowInfo> action) { foreach (var r in this.ToList()) action(r); }
        public void BeginUpdate() => grid?.SuspendLayout();
        public void EndUpdate() => grid?.ResumeLayout(true);
        public void Move(int oldIndex, int newIndex)
        {
            if (list != null) { var x = list[oldIndex]; list.RemoveAt(oldIndex); list.Insert(newIndex, x); return; }
            if (grid.DataSource != null) return;
            var r = R[oldIndex]; R.RemoveAt(oldIndex); R.Insert(newIndex, r);
        }
        private GridViewRowInfo FindByDataRow(DataRow dr)
        {
            foreach (DataGridViewRow r in R) if (r.DataBoundItem is DataRowView v && v.Row == dr) return grid.Wrap(r);
            return null;
        }
    }
}
