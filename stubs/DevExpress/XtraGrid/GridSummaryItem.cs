// Stand-in for DevExpress's grid (DevExpress.XtraGrid): footer summaries of a column, shown under the grid.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    /// <summary>A summary worked out over the rows of a view.</summary>
    public class GridSummaryItem
    {
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }

        /// <summary>The summary of the values, formatted with DisplayFormat ("{0}" is the result).</summary>
        public string GetDisplayText(IList<object> values)
        {
            object result;
            // Only non-string, non-null values become decimals, so Min, Max and Average skip text,
            // and a DateTime value makes Convert.ToDecimal throw, unlike DevExpress, where Min and
            // Max also work on dates.
            var numbers = values.Where(v => v != null && !(v is string)).Select(v => System.Convert.ToDecimal(v)).ToList();
            switch (SummaryType)
            {
                case SummaryItemType.Count: result = values.Count; break;
                case SummaryItemType.Sum: result = numbers.Sum(); break;
                case SummaryItemType.Min: result = numbers.Count > 0 ? (object)numbers.Min() : null; break;
                case SummaryItemType.Max: result = numbers.Count > 0 ? (object)numbers.Max() : null; break;
                case SummaryItemType.Average: result = numbers.Count > 0 ? (object)numbers.Average() : null; break;
                default: return string.Empty;
            }
            return string.Format(string.IsNullOrEmpty(DisplayFormat) ? "{0}" : DisplayFormat, result);
        }
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem() { }

        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType;
            FieldName = fieldName;
            DisplayFormat = displayFormat;
        }
    }

    public class GridColumnSummaryItemCollection : List<GridSummaryItem>
    {
        public void AddRange(GridSummaryItem[] items) => base.AddRange(items);
    }
}
