using Telerik.WinControls.UI;

namespace jalvoTra
{
    /// <summary>
    /// The row count shown in a grid's top summary row: the number of selected rows when more
    /// than one is selected, otherwise the number of all rows. The table editor evaluates it again
    /// when the selection changes.
    /// </summary>
    public class CustomSummaryItem : GridViewSummaryItem
    {
        public CustomSummaryItem(string name, string formatString, GridAggregateFunction aggregate) : base(name, formatString, aggregate)
        {
        }

        /// <summary>It only evaluates for the master template and gives null for any other row.</summary>
        public override object Evaluate(IHierarchicalRow row)
        {
            if (!(row is MasterGridViewTemplate master))
                return null;
            return master.SelectedRows.Count > 1 ? master.SelectedRows.Count : master.Rows.Count;
        }
    }
}
