// Stand-in for DevExpress.XtraEditors.Controls.RadioGroupItem (DevExpress WinForms): one choice of a RadioGroup.
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
    public class RadioGroupItem
    {
        public RadioGroupItem() { }

        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Only Add and AddRange rebuild here; DevExpress also reacts to Remove and Clear.
    /// </summary>
    public class RadioGroupItemCollection : List<RadioGroupItem>
    {
        internal System.Action Changed;

        public new void AddRange(IEnumerable<RadioGroupItem> items)
        {
            base.AddRange(items);
            Changed?.Invoke();
        }

        public new void Add(RadioGroupItem item)
        {
            base.Add(item);
            Changed?.Invoke();
        }
    }
}
