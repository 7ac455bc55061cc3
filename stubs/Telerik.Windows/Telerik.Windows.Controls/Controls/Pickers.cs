// Stand-in for Telerik's WPF controls: date and time pickers, built on WPF's DatePicker; the time
// span picker on WPF's TextBox.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public enum InputMode
    {
        DatePicker,
        TimePicker,
        DateTimePicker
    }

    /// <summary>
    /// A date picker whose SelectedValue follows its SelectedDate and raises SelectionChanged.
    /// </summary>
    public class RadDateTimePicker : DatePicker
    {
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register("SelectedValue", typeof(DateTime?), typeof(RadDateTimePicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((RadDateTimePicker)d).SelectedDate = (DateTime?)e.NewValue));

        /// <summary>
        /// InputMode is stored but never read: this stub always shows WPF's date picker, while
        /// Telerik's picker switches to a time or date-and-time picker by this value.
        /// </summary>
        public static readonly DependencyProperty InputModeProperty =
            DependencyProperty.Register("InputMode", typeof(InputMode), typeof(RadDateTimePicker), new PropertyMetadata(InputMode.DateTimePicker));

        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(RadDateTimePicker));

        public DateTime? SelectedValue
        {
            get { return (DateTime?)GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        /// <summary>
        /// The time of day of SelectedValue.
        /// </summary>
        public TimeSpan? SelectedTime
        {
            get { return SelectedValue?.TimeOfDay; }
            set { SelectedValue = value == null ? SelectedValue?.Date : (SelectedValue ?? DateTime.Today).Date + value.Value; }
        }

        public InputMode InputMode
        {
            get { return (InputMode)GetValue(InputModeProperty); }
            set { SetValue(InputModeProperty, value); }
        }

        public event SelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        protected override void OnSelectedDateChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectedDateChanged(e);
            if (SelectedValue != SelectedDate)
            {
                SelectedValue = SelectedDate;
            }

            RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, e.RemovedItems, e.AddedItems));
        }
    }

    public class RadDatePicker : RadDateTimePicker
    {
    }

    /// <summary>
    /// A time span typed as text; Value follows the text when it parses.
    /// </summary>
    public class RadTimeSpanPicker : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(TimeSpan?), typeof(RadTimeSpanPicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((RadTimeSpanPicker)d).Text = ((TimeSpan?)e.NewValue)?.ToString() ?? string.Empty));

        public TimeSpan? Value
        {
            get { return (TimeSpan?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            TimeSpan? parsed = TimeSpan.TryParse(Text, out TimeSpan value) ? value : (TimeSpan?)null;
            if (parsed != Value && (parsed != null || Text.Length == 0))
            {
                Value = parsed;
            }
        }
    }
}
