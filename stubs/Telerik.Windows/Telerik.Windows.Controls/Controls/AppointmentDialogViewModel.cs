// Stand-in for Telerik's WPF controls: the view model the schedule view hands to its
// ShowDialog event when it would open its built-in appointment editor.
namespace Telerik.Windows.Controls.ScheduleView
{
    public class AppointmentDialogViewModel
    {
        public AppointmentDialogViewModel(object appointment)
        {
            Appointment = appointment;
        }

        public object Appointment { get; }
    }
}
