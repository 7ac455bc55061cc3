/*
 * Code-behind for the webhook detail dialog view, which does nothing beyond loading the control
 * tree declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ReleaseNotesWPF.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ReleaseWebhookListDetailView.xaml
    /// </summary>
    public partial class ReleaseWebhookListDetailView : UserControl
    {
        public ReleaseWebhookListDetailView()
        {
            InitializeComponent();
        }
    }
}
