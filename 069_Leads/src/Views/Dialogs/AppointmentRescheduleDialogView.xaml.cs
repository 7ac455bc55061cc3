/*
 * Code-behind for the appointment reschedule dialog view; its constructor only loads the
 * XAML-defined content.
 */
using System.Windows.Controls;

namespace Leads.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for AppointmentRescheduleDialogView.xaml
    /// </summary>
    public partial class AppointmentRescheduleDialogView : UserControl
    {
        public AppointmentRescheduleDialogView()
        {
            InitializeComponent();
        }
    }
}
