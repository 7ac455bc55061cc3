/*
 * Holds one filter condition: a Telerik FilterOperator, its operand value and a case-sensitivity
 * flag.
 */
using Telerik.Windows.Data;

namespace WpfControls.Layout
{
    public class FilterDescriptorProxy
    {
        public FilterOperator Operator { get; set; }
        public object Value { get; set; }
        public bool IsCaseSensitive { get; set; }
    }
}
