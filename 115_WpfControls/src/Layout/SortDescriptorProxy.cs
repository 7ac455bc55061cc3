/*
 * Holds one sort: a column's unique name and its direction.
 */
using System.ComponentModel;

namespace WpfControls.Layout
{
    public class SortDescriptorProxy
    {
        public string ColumnUniqueName { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }
}
