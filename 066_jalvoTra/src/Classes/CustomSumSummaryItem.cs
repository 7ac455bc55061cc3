/*
 * Sums the column named by Name in place of the configured aggregate, and splits the total by
 * whether each row's "Closed" field is null. When more than one row is selected, only the selected
 * rows count; otherwise every row in the grid counts.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telerik.WinControls.UI;

namespace jalvoTra.Classes
{
    public class CustomSumSummaryItem : GridViewSummaryItem
    {
        //Normal constructor
        public CustomSumSummaryItem(string name, string formatString, GridAggregateFunction aggregate) : base(name, formatString, aggregate)
        {
        }

        public override object Evaluate(IHierarchicalRow row)
        {
            // Only the master template gets a value; other rows get null.
            if (!(row as MasterGridViewTemplate is MasterGridViewTemplate masterRow))
                return null;

            List<GridViewRowInfo> rows = null;
            if(masterRow.SelectedRows.Count > 1)
            {
                rows = masterRow.SelectedRows.ToList();
            }
            else
            {
                rows = masterRow.Rows.ToList();
            }

            List<DataRow> dataRows = Helper.GetRowsFromGridView(rows);
            double sumTotal = 0;
            double sumClosed = 0;

            foreach (var dataRow in dataRows)
            {
                if (dataRow.IsNull(Name)) continue;
                // Null and non-numeric cells are skipped rather than counted as zero.
                if (!double.TryParse(dataRow[Name].ToString(), out var sumFor)) continue;

                // A null Closed field means the row is open. For example, open 10 and closed 5
                // gives "Open 10.00 / Closed 5.00".
                if (dataRow.IsNull("Closed")) sumTotal += sumFor;
                else sumClosed += sumFor;
            }

            var retVal = $"Open {sumTotal:N2} / Closed {sumClosed:N2}";

            return retVal;
        }
    }
}
