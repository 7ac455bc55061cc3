using System;
using Telerik.WinControls.UI;

namespace elbeLix.DoubleDatesComponents
{
    /// <summary>
    /// A ribbon split button that holds a period: its drop-down has a from-date and a to-date
    /// picker, and a change of either raises OnDateValueChange with this button as sender. Both
    /// dates start at today.
    /// </summary>
    public class RadSplitButtonDateTimeElement : RadSplitButtonElement
    {
        public delegate void DelegateDateValueChange(object sender, EventArgs e);

        public event DelegateDateValueChange OnDateValueChange;

        private readonly RadDateTimePickerElement fromDatePicker = new RadDateTimePickerElement();
        private readonly RadDateTimePickerElement toDatePicker = new RadDateTimePickerElement();

        public RadSplitButtonDateTimeElement()
        {
            fromDatePicker.Value = DateTime.Today;
            toDatePicker.Value = DateTime.Today;
            fromDatePicker.ValueChanged += (s, e) => OnDateValueChange?.Invoke(this, e);
            toDatePicker.ValueChanged += (s, e) => OnDateValueChange?.Invoke(this, e);
            Items.Add(new RadMenuContentItem { ContentElement = fromDatePicker });
            Items.Add(new RadMenuContentItem { ContentElement = toDatePicker });
        }

        public DateTime FromDateValue
        {
            get => fromDatePicker.Value.GetValueOrDefault();
            set => fromDatePicker.Value = value;
        }

        public DateTime ToDateValue
        {
            get => toDatePicker.Value.GetValueOrDefault();
            set => toDatePicker.Value = value;
        }
    }
}
