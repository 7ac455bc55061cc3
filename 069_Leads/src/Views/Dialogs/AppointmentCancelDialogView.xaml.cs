/*
 * Code-behind for the appointment cancellation dialog view; its constructor only loads the
 * XAML-defined content.
 */
using System.Windows.Controls;

namespace Leads.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for AppointmentCancelDialogView.xaml
    /// </summary>
    public partial class AppointmentCancelDialogView : UserControl
    {
        public AppointmentCancelDialogView()
        {
            InitializeComponent();
        }
    }
}
