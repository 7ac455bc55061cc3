/*
 * Code-behind for a WPF view that shows message boxes for its view model and selects text box
 * contents on keyboard focus changes. Each time the DataContext changes to an IViewModel,
 * NotifyUser is subscribed to its UserNotificationHandler.
 */
using Architecture.Plugins.Contracts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace zalmenix.OCH.View.Transport
{
    /// <summary>
    /// Interaction logic for PortNumberView.xaml
    /// </summary>
    public partial class PortNumberView : UserControl
    {
        public PortNumberView()
        {
            // Attached before InitializeComponent so a DataContext set while the markup loads
            // still leads to the subscription.
            this.DataContextChanged += PortNumberView_DataContextChanged;
            InitializeComponent();
        }

        private void PortNumberView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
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

        private void SelectAll(object sender, KeyboardFocusChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }
    }
}
