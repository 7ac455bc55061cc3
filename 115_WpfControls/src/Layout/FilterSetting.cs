using System.Collections.Generic;
using Telerik.Windows.Data;

namespace WpfControls.Layout
{
    /// <summary>
    /// Saved filter of one column: its two conditions and how they are joined. A condition that
    /// was not in use is stored as null.
    /// </summary>
    public class FilterSetting
    {
        public string ColumnUniqueName { get; set; }
        public FilterDescriptorProxy Filter1 { get; set; }
        public FilterDescriptorProxy Filter2 { get; set; }
        public FilterCompositionLogicalOperator FieldFilterLogicalOperator { get; set; }
    }
}
