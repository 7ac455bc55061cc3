// Stand-in for DevExpress's grid (DevExpress.XtraGrid): row focus, clicks, sorting, footer and
// master-detail rows of a grid view, on the DataGridView inside GridControl.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public delegate void MasterRowCanExpandEventHandler(object sender, MasterRowCanExpandEventArgs e);

    public class MasterRowCanExpandEventArgs : EventArgs
    {
        public MasterRowCanExpandEventArgs(int rowHandle, int relationIndex)
        {
            RowHandle = rowHandle;
            RelationIndex = relationIndex;
        }

        public int RowHandle { get; }
        public int RelationIndex { get; }
        public bool Allow { get; set; } = true;
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; }
        public bool Handled { get; set; }
    }

    public partial class GridViewAppearances
    {
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
    }

    public partial class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public partial class GridOptionsView
    {
        public bool ShowFooter { get; set; }
        public bool ShowViewCaption { get; set; }
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    public partial class GridView
    {
        private DataGridView hookedGrid;
        private int focusedRowHandle = -1;

        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public string ViewCaption { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        /// <summary>True for a view the grid control made to show a master row's details.</summary>
        public bool IsDetailView { get; internal set; }

        public event MasterRowCanExpandEventHandler MasterRowExpanding;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event RowClickEventHandler RowClick;

        public int RowCount => hookedGrid?.Rows.Count ?? 0;

        public int FocusedRowHandle
        {
            // With no grid or no current row this gives -1, unlike DevExpress, which gives
            // GridControl.InvalidRowHandle there and uses negative handles for group rows.
            get => hookedGrid?.CurrentRow?.Index ?? -1;
            set
            {
                if (hookedGrid != null && value >= 0 && value < hookedGrid.Rows.Count && hookedGrid.Columns.Count > 0)
                    hookedGrid.CurrentCell = hookedGrid.Rows[value].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
            }
        }

        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(FocusedRowHandle, fieldName);

        /// <summary>Closes the details of the row when they are open.</summary>
        public void CollapseMasterRow(int rowHandle) => GridControl?.CollapseDetail(this, rowHandle);

        /// <summary>Whether the row may open its details; handlers of MasterRowExpanding may refuse.</summary>
        internal bool CanExpand(int rowHandle)
        {
            var args = new MasterRowCanExpandEventArgs(rowHandle, 0);
            MasterRowExpanding?.Invoke(this, args);
            return args.Allow;
        }

        internal DataGridView BoundGrid => hookedGrid;

        /// <summary>The rows in the order of SortInfo (an array of the items' own type, so the grid still sees their properties).</summary>
        internal object Sort(object source)
        {
            if (SortInfo.Count == 0 || !(source is IList list) || source is Array)
                return source;
            var items = list.Cast<object>().ToList();
            if (items.Count == 0)
                return source;
            IOrderedEnumerable<object> ordered = null;
            foreach (var info in SortInfo.Where(s => s.SortOrder != ColumnSortOrder.None))
            {
                Func<object, object> key = item => TypeDescriptor.GetProperties(item)[info.Column.FieldName]?.GetValue(item);
                bool desc = info.SortOrder == ColumnSortOrder.Descending;
                ordered = ordered == null
                    ? (desc ? items.OrderByDescending(key) : items.OrderBy(key))
                    : (desc ? ordered.ThenByDescending(key) : ordered.ThenBy(key));
            }
            if (ordered == null)
                return source;
            var sorted = ordered.ToList();
            var array = Array.CreateInstance(items[0].GetType(), sorted.Count);
            for (int i = 0; i < sorted.Count; i++)
                array.SetValue(sorted[i], i);
            return array;
        }

        /// <summary>Footer text: the summaries of the visible columns over all rows.</summary>
        internal string FooterText()
        {
            if (!OptionsView.ShowFooter || hookedGrid == null)
                return null;
            var parts = new List<string>();
            foreach (var column in Columns.Where(c => c.Visible))
                foreach (var summary in column.Summary)
                {
                    var values = Enumerable.Range(0, RowCount).Select(i => GetRowCellValue(i, summary.FieldName ?? column.FieldName)).ToList();
                    parts.Add(summary.GetDisplayText(values));
                }
            return string.Join("    ", parts);
        }

        private void HookGrid(DataGridView target)
        {
            target.ReadOnly = !OptionsBehavior.Editable;
            if (hookedGrid == target)
                return;
            Unhook();
            hookedGrid = target;
            target.CurrentCellChanged += Grid_CurrentCellChanged;
            target.CellMouseClick += Grid_CellMouseClick;
            target.CellDoubleClick += Grid_CellDoubleClick;
            target.DataBindingComplete += Grid_DataBindingComplete;
        }

        /// <summary>Lets go of the grid (a detail view that is closed).</summary>
        internal void Unhook()
        {
            if (hookedGrid == null)
                return;
            hookedGrid.CurrentCellChanged -= Grid_CurrentCellChanged;
            hookedGrid.CellMouseClick -= Grid_CellMouseClick;
            hookedGrid.CellDoubleClick -= Grid_CellDoubleClick;
            hookedGrid.DataBindingComplete -= Grid_DataBindingComplete;
            hookedGrid = null;
        }

        /// <summary>Raised when another row gets the focus (also the first row after new data is bound).</summary>
        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            int row = FocusedRowHandle;
            if (row == focusedRowHandle)
                return;
            int previous = focusedRowHandle;
            focusedRowHandle = row;
            if (row >= 0)
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, row));
        }

        private void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0)
                RowClick?.Invoke(this, new RowClickEventArgs(e, e.RowIndex));
        }

        /// <summary>A double click on a master row opens its details (the row's list property).</summary>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Details open on a double click anywhere in a master row, unlike DevExpress, where a
            // master row opens through its expand button or the keyboard.
            if (e.RowIndex >= 0 && !IsDetailView)
                GridControl?.ExpandDetail(this, e.RowIndex);
        }

        private void Grid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            GridControl?.ShowViewTexts(this);
        }
    }
}
