using Telerik.WinControls.Data;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    /// <summary>
    /// A visible grid column's layout as RadTableEdit saved it before the grid's template is
    /// reset; the static members keep the grid-wide state (summary row, details, grouping).
    /// </summary>
    public class GridColumnLayout
    {
        public static bool ShowTotal { get; set; }

        public static bool ShowDetails { get; set; }

        public static GroupDescriptor[] GroupDescriptors { get; set; }

        public string Name { get; set; }

        public int Width { get; set; }

        public int Index { get; set; }

        public PinnedColumnPosition PinPosition { get; set; }

        public RadSortOrder SortOrder { get; set; }

        public GridViewColumnConditionalFormattingObjectCollection ConditionalFormattingObjectList { get; set; }
    }
}
