/*
 * Code-behind for the messages list view; it keeps a typed reference to its view model whenever
 * the data context changes.
 */
using System.Windows;
using System.Windows.Controls;
using MessageTemplates.ViewModels;
using Telerik.Windows.Data;

namespace MessageTemplates.Views
{
    /// <summary>
    /// Interaction logic for MessagesListView.xaml
    /// </summary>
    public partial class MessagesListView
    {
        MessagesListViewModel viewModel = null;

        public MessagesListView()
        {
            // Subscribing before InitializeComponent also catches a data context set while the
            // XAML loads.
            DataContextChanged += MessageListView_DataContextChanged;
            InitializeComponent();
        }

        private void MessageListView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This is null when the new DataContext is not a MessagesListViewModel.
            viewModel = DataContext as MessagesListViewModel;
        }
    }
}
