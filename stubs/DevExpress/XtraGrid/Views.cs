// Stand-in for DevExpress's grid (DevExpress.XtraGrid): the grid view with its columns, options and
// row access, applied to the DataGridView inside GridControl.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A way of showing a grid control's data.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public GridControl GridControl { get; set; }

        internal abstract void Attach(DataGridView grid);

        public void BeginInit() { }

        public void EndInit() => GridControl?.Rebind();
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    public partial class GridViewAppearances
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    public partial class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public GridMultiSelectMode MultiSelectMode { get; set; }
    }

    public partial class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
    }

    /// <summary>The table view: one grid column per visible <see cref="GridColumn"/>.</summary>
    public partial class GridView : BaseView
    {
        private DataGridView grid;

        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public int ColumnPanelRowHeight { get; set; }
        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        internal override void Attach(DataGridView target)
        {
            grid = target;
            grid.Columns.Clear();
            // Only MultiSelect reaches the grid; MultiSelectMode is never read, so the grid always
            // selects whole rows, unlike DevExpress, where CellSelect selects cells and
            // CheckBoxRowSelect adds a check box column.
            grid.MultiSelect = OptionsSelection.MultiSelect;
            if (ColumnPanelRowHeight > 0)
                grid.ColumnHeadersHeight = ColumnPanelRowHeight;
            // A column shows only when Visible is set itself, unlike DevExpress, where setting
            // VisibleIndex to 0 or more also makes the column visible.
            foreach (var column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                var gridColumn = new DataGridViewTextBoxColumn
                {
                    Name = column.Name ?? column.FieldName,
                    HeaderText = column.Caption,
                    DataPropertyName = column.FieldName,
                    ReadOnly = !column.OptionsColumn.AllowEdit,
                    Width = column.Width > 0 ? column.Width : 100
                };
                // Only HorzAlignment.Center is applied; any other alignment leaves the grid's
                // default, unlike DevExpress, which also honours Near and Far.
                if (column.AppearanceHeader.TextOptions.HAlignment == HorzAlignment.Center || Appearance.HeaderPanel.TextOptions.HAlignment == HorzAlignment.Center)
                    gridColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                if (Appearance.Row.TextOptions.HAlignment == HorzAlignment.Center)
                    gridColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                grid.Columns.Add(gridColumn);
            }
            HookGrid(target);
        }

        /// <summary>Handles of the selected rows, in display order.</summary>
        public int[] GetSelectedRows()
        {
            if (grid == null) return new int[0];
            return grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
        }

        /// <summary>The value of a data field in the row with that handle.</summary>
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            if (grid == null || rowHandle < 0 || rowHandle >= grid.Rows.Count) return null;
            switch (grid.Rows[rowHandle].DataBoundItem)
            {
                case DataRowView view:
                    return view.Row.Table.Columns.Contains(fieldName) ? view.Row[fieldName] : null;
                case null:
                    return null;
                case object item:
                    return TypeDescriptor.GetProperties(item)[fieldName]?.GetValue(item);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum FilterPopupMode { Default, List, CheckedList, DateSmart, Date }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public FilterPopupMode FilterPopupMode { get; set; }
    }

    /// <summary>A column of a grid view, bound to a data field.</summary>
    public partial class GridColumn
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
    }

    public class GridColumnCollection : List<GridColumn>
    {
        public void AddRange(GridColumn[] columns) => base.AddRange(columns);

        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
    }
}
