// Stand-in for DevExpress's grid (DevExpress.XtraGrid): sorting of a view by columns, and the cell
// appearance, sort mode and footer summaries of a column.
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
        public void AddRange(GridColumnSortInfo[] items) => base.AddRange(items);
    }

    public partial class GridColumn
    {
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public ColumnSortMode SortMode { get; set; }
        public GridColumnSummaryItemCollection Summary { get; } = new GridColumnSummaryItemCollection();
    }
}
