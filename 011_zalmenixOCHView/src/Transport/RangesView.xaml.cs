/*
 * Code-behind for a WPF view that displays its view model's user notifications as message boxes,
 * subscribing NotifyUser to the UserNotificationHandler of each IViewModel assigned as
 * DataContext.
 */
using Architecture.Plugins.Contracts;
using System.Windows;
using System.Windows.Controls;

namespace zalmenix.OCH.View.Transport
{
    /// <summary>
    /// Interaction logic for RangesView.xaml
    /// </summary>
    public partial class RangesView : UserControl
    {
        public RangesView()
        {
            // Attached before InitializeComponent so a DataContext applied while the markup loads
            // still triggers the subscription.
            this.DataContextChanged += RangesView_DataContextChanged;
            InitializeComponent();
        }

        private void RangesView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = this.DataContext as IViewModel;
            if (viewModel != null)
            {
                viewModel.UserNotificationHandler += NotifyUser;
            }
        }

        private void NotifyUser(string messageBoxText)
        {
            MessageBox.Show(messageBoxText);
        }
    }
}
