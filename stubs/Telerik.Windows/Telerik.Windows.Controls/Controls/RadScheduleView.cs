// Stand-in for Telerik's WPF controls: the schedule view, an items control over its appointments
// with a visible date range and a selected appointment.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Derives from ListBox, which Telerik's RadScheduleView does not; here the appointments are
    /// simply the list's items, and the selected appointment is its selected item.
    /// </summary>
    public class RadScheduleView : ListBox, IReadOnlySettings
    {
        public static readonly DependencyProperty AppointmentsSourceProperty =
            DependencyProperty.Register("AppointmentsSource", typeof(IEnumerable), typeof(RadScheduleView),
                new PropertyMetadata(null, (d, e) => ((RadScheduleView)d).ItemsSource = (IEnumerable)e.NewValue));

        public static readonly DependencyProperty VisibleRangeProperty =
            DependencyProperty.Register("VisibleRange", typeof(DateSpan), typeof(RadScheduleView),
                new PropertyMetadata(new DateSpan(DateTime.Today, DateTime.Today.AddDays(7)), (d, e) => ((RadScheduleView)d).VisibleRangeChanged?.Invoke(d, EventArgs.Empty)));

        public static readonly DependencyProperty ReadOnlyBehaviorProperty =
            DependencyProperty.Register("ReadOnlyBehavior", typeof(ReadOnlyBehavior), typeof(RadScheduleView), new PropertyMetadata(new ReadOnlyBehavior()));

        public event EventHandler<ShowDialogEventArgs> ShowDialog;

        public event EventHandler VisibleRangeChanged;

        public IEnumerable AppointmentsSource
        {
            get { return (IEnumerable)GetValue(AppointmentsSourceProperty); }
            set { SetValue(AppointmentsSourceProperty, value); }
        }

        public DateSpan VisibleRange
        {
            get { return (DateSpan)GetValue(VisibleRangeProperty); }
            set { SetValue(VisibleRangeProperty, value); }
        }

        public ReadOnlyBehavior ReadOnlyBehavior
        {
            get { return (ReadOnlyBehavior)GetValue(ReadOnlyBehaviorProperty); }
            set { SetValue(ReadOnlyBehaviorProperty, value); }
        }

        public IOccurrence SelectedAppointment
        {
            get { return SelectedItem as IOccurrence; }
            set { SelectedItem = value; }
        }

        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Opens the edit dialog of the selected appointment unless a ShowDialog handler cancels it
        /// or the read-only behavior forbids editing.
        /// </summary>
        protected override void OnMouseDoubleClick(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (SelectedAppointment == null || !ReadOnlyBehavior.CanEditAppointment(this, SelectedAppointment))
            {
                return;
            }

            // Only raises ShowDialog, with the appointment itself as DialogViewModel, and never
            // reads Cancel, so no dialog opens; Telerik's control passes a dialog view model and
            // shows the dialog unless a handler sets Cancel.
            ShowDialog?.Invoke(this, new ShowDialogEventArgs(SelectedAppointment));
        }
    }

    public struct DateSpan
    {
        public DateSpan(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }

        public DateTime End { get; }
    }

    public class ShowDialogEventArgs : RadRoutedEventArgs
    {
        public ShowDialogEventArgs(object dialogViewModel)
        {
            DialogViewModel = dialogViewModel;
        }

        public object DialogViewModel { get; }

        public bool Cancel { get; set; }
    }
}
