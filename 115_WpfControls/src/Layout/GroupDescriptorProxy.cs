/*
 * Holds one grouping: a column unique name, an optional sort direction (null allowed) and Telerik
 * aggregate functions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Telerik.Windows.Data;

namespace WpfControls.Layout
{
    public class GroupDescriptorProxy
    {
        public string ColumnUniqueName { get; set; }
        public ListSortDirection? SortDirection { get; set; }
        public List<AggregateFunction> AggregateFunctions { get; set; }
    }
}
