/*
 * Code-behind for the reseller mobile detail dialog. It swaps the employee combo box's items as
 * the drop-down opens and closes. While open, the list is filtered to employees that are not
 * closed. When it closes, the full list comes back, so an existing assignment to a closed employee
 * can still be found among the items.
 */
namespace ResellerPBXStatus.Views.Dialogs
{
    #region using

    using ResellerPBXStatus.ViewModels.Dialogs;

    using System;
    using System.Linq;
    using System.Windows.Controls;

    using Telerik.Windows.Controls;

    #endregion

    /// <summary>
    /// Interaction logic for ResellerMobileDetailView.xaml
    /// </summary>
    public partial class ResellerMobileDetailView : UserControl
    {
        public ResellerMobileDetailView()
        {
            this.InitializeComponent();
        }

        private ResellerMobileDetailViewModel ViewModel
        {
            get
            {
                // This is null when the DataContext is not a ResellerMobileDetailViewModel.
                return this.DataContext as ResellerMobileDetailViewModel;
            }
        }

        private void RadComboBox_DropDownOpened(object sender, EventArgs e)
        {
            var s = sender as RadComboBox;
            if (s == null)
            {
                return;
            }

            // Each opening builds a new filtered list from the view model's Employees.
            s.ItemsSource = ViewModel.Employees.Where(x => !x.IsClosed).ToList();
        }

        private void RadComboBox_DropDownClosed(object sender, EventArgs e)
        {
            var s = sender as RadComboBox;
            if (s == null)
            {
                return;
            }

            // Restoring the unfiltered list keeps a selected closed employee resolvable after the
            // drop-down shuts.
            s.ItemsSource = ViewModel.Employees.ToList();
        }
    }
}
