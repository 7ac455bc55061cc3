// Stand-in for DevExpress.XtraEditors.Controls.CheckedListBoxItem (DevExpress WinForms): an item of a CheckedListBoxControl.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    public class CheckedListBoxItem
    {
        public CheckedListBoxItem() { }

        public CheckedListBoxItem(object value, string description, CheckState checkState)
        {
            Value = value;
            Description = description;
            CheckState = checkState;
        }

        public object Value { get; set; }
        public string Description { get; set; }
        public CheckState CheckState { get; set; }

        public override string ToString() => Description ?? Value?.ToString() ?? string.Empty;
    }
}
