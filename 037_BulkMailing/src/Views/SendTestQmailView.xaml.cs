using System.Windows.Controls;

namespace BulkMailing.Views
{
    /// <summary>
    /// Interaction logic for SendTestQmailView.xaml
    /// </summary>
    public partial class SendTestQmailView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; field names in the XAML are bound to the view model by naming
        /// convention.
        /// </summary>
        public SendTestQmailView()
        {
            InitializeComponent();
        }
    }
}
