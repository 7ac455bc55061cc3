// Stand-in for Telerik's WPF controls: the grid's rows, cells and editor presenter. A row is WPF's
// DataGridRow; a cell is a ContentControl that each column puts inside WPF's DataGridCell.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : DataGridRow
    {
        public GridViewDataControl GridViewDataControl
        {
            get { return ItemsControl.ItemsControlFromItemContainer(this) as GridViewDataControl; }
        }

        public bool IsExpanded
        {
            get { return DetailsVisibility == Visibility.Visible; }
            set { DetailsVisibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool IsInEditMode
        {
            get { return IsEditing; }
        }

        /// <summary>
        /// Whether this row's item is its grid's current item; setting true makes it current.
        /// </summary>
        public bool IsCurrent
        {
            get
            {
                var grid = GridViewDataControl;
                return grid != null && Equals(grid.CurrentItem, Item);
            }

            set
            {
                var grid = GridViewDataControl;
                if (value && grid != null)
                {
                    grid.CurrentItem = Item;
                }
            }
        }
    }

    /// <summary>
    /// The content of one grid cell: its Column and its row's Item.
    /// </summary>
    public class GridViewCell : ContentControl
    {
        public GridViewCell(GridViewColumn column, object item)
        {
            Column = column;
            DataColumn = column as GridViewBoundColumnBase;
            Item = item;
        }

        public GridViewColumn Column { get; }

        public GridViewBoundColumnBase DataColumn { get; }

        public object Item { get; }

        public object Value
        {
            get { return Column?.GetCellValue(Item); }
            set
            {
                // Writes through the column's bound member: a DataRowView column or a property.
                if (!(DataColumn?.DataMemberBinding is System.Windows.Data.Binding binding) || binding.Path == null || Item == null)
                {
                    return;
                }

                string member = binding.Path.Path;
                if (Item is System.Data.DataRowView view && view.Row.Table.Columns.Contains(member))
                {
                    view[member] = value ?? System.DBNull.Value;
                }
                else
                {
                    Item.GetType().GetProperty(member)?.SetValue(Item, value);
                }
            }
        }

        public bool IsInEditMode
        {
            get { return Content is GridViewEditorPresenter; }
        }

        public GridViewRow ParentRow
        {
            get { return DataGridRow.GetRowContainingElement(this) as GridViewRow; }
        }

        public GridViewDataControl ParentDataControl
        {
            get { return Column?.Owner as GridViewDataControl; }
        }

        /// <summary>
        /// Makes this cell current in its grid and puts it into edit mode.
        /// </summary>
        public void BeginEdit()
        {
            var grid = ParentDataControl;
            if (grid == null)
            {
                return;
            }

            grid.CurrentCellInfo = new GridViewCellInfo(Item, Column);
            grid.BeginEdit();
        }
    }

    /// <summary>
    /// Holds the editor of a cell in edit mode.
    /// </summary>
    public class GridViewEditorPresenter : ContentControl
    {
    }

    public class GridViewHeaderCell : ContentControl
    {
        public GridViewColumn Column { get; set; }
    }

    /// <summary>
    /// A cell given by its item and column.
    /// </summary>
    public class GridViewCellInfo
    {
        public GridViewCellInfo(object item, GridViewColumn column)
        {
            Item = item;
            Column = column;
        }

        public GridViewCellInfo(GridViewCell cell)
            : this(cell?.Item, cell?.Column)
        {
        }

        public object Item { get; }

        public GridViewColumn Column { get; }

        public override bool Equals(object obj)
        {
            return obj is GridViewCellInfo other && Equals(other.Item, Item) && Equals(other.Column, Column);
        }

        public override int GetHashCode()
        {
            return (Item?.GetHashCode() ?? 0) ^ (Column?.GetHashCode() ?? 0);
        }
    }
}
