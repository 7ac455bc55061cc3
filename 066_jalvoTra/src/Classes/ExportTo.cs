using System.Collections.Generic;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    /// <summary>
    /// Grid row walking used when a grid's open groups are saved and restored.
    /// </summary>
    public partial class ExportTo
    {
        /// <summary>
        /// The grid's rows and, depth first, their child rows. With onlyExpanded only the rows
        /// whose group or hierarchy is open are returned (and only their children are walked).
        /// </summary>
        public static IEnumerable<GridViewRowInfo> GetChildRows(RadGridView grid, bool onlyExpanded)
        {
            var result = new List<GridViewRowInfo>();
            if (grid == null) return result;
            foreach (GridViewRowInfo row in grid.ChildRows)
                AddRows(row, onlyExpanded, result);
            return result;
        }

        private static void AddRows(GridViewRowInfo row, bool onlyExpanded, List<GridViewRowInfo> result)
        {
            bool expanded = row.IsExpanded || (row.Group != null && row.Group.IsExpanded);
            if (onlyExpanded && !expanded) return;
            result.Add(row);
            foreach (GridViewRowInfo child in row.ChildRows)
                AddRows(child, onlyExpanded, result);
        }
    }
}
