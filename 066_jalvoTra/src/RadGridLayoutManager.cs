using System.Linq;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    /// <summary>
    /// The parts of a grid's layout the user sets from its context menu, which are saved with the
    /// grid's layout.
    /// </summary>
    public static class RadGridLayoutManager
    {
        /// <summary>
        /// Sets the total shown under a column in the grid's bottom summary row: an aggregate, or
        /// with GridAggregateFunction.None the given expression; None without an expression
        /// removes the column's total. The summary row is made when the grid has none.
        /// </summary>
        public static void SetColumnTotal(RadGridView grid, string columnName, GridAggregateFunction function, GridViewColumn column, string expression)
        {
            GridViewSummaryRowItem summaryRow = grid.SummaryRowsBottom.FirstOrDefault();
            if (summaryRow == null)
            {
                summaryRow = new GridViewSummaryRowItem();
                grid.SummaryRowsBottom.Add(summaryRow);
            }

            GridViewSummaryItem existing = summaryRow.FirstOrDefault(s => s.Name == columnName);
            if (existing != null)
                summaryRow.Remove(existing);

            string format = string.IsNullOrEmpty(column?.FormatString) ? "{0}" : column.FormatString;
            if (function != GridAggregateFunction.None)
                summaryRow.Add(new GridViewSummaryItem(columnName, format, function));
            else if (!string.IsNullOrWhiteSpace(expression))
                summaryRow.Add(new GridViewSummaryItem(columnName, format, expression));

            if (summaryRow.Count == 0)
                grid.SummaryRowsBottom.Remove(summaryRow);
        }
    }
}
