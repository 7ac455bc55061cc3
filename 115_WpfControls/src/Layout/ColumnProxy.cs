/*
 * Plain data holder for one grid column's name, visibility, display position, header text and
 * Telerik width.
 */
using Telerik.Windows.Controls;

namespace WpfControls.Layout
{
    public class ColumnProxy
    {
        public string UniqueName { get; set; }
        public bool IsVisible { get; set; }
        public int DisplayOrder { get; set; }
        public string Header { get; set; }
        public GridViewLength Width { get; set; }
    }
}
