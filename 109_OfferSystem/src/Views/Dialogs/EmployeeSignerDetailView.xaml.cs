/*
 * Code-behind for the employee signer dialog that narrows the employee picker while its list is
 * open.
 */
using System.Linq;
using System.Windows.Controls;
using OfferSystem.ViewModels.Dialogs;
using Telerik.Windows.Controls;

namespace OfferSystem.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for EmployeeSignerDetailView.xaml
    /// </summary>
    public partial class EmployeeSignerDetailView : UserControl
    {
        public EmployeeSignerDetailView()
        {
            InitializeComponent();
        }

        private EmployeeSignerDetailViewModel ViewModel => this.DataContext as EmployeeSignerDetailViewModel;

        /// <summary>
        /// While the dropdown is open, only employees whose IsClosed is false are offered, so a
        /// closed employee cannot be newly picked.
        /// </summary>
        private void RadComboBox_DropDownOpened(object sender, System.EventArgs e) {
            var rdbValuePicker = sender as RadComboBox;
            if(rdbValuePicker == null) {
                return;
            }
            rdbValuePicker.ItemsSource = ViewModel.Employees.Where(x => !x.IsClosed).ToList();
        }



        /// <summary>
        /// Closing restores the full Employees list, so an item chosen earlier is in ItemsSource
        /// again even if it is closed.
        /// </summary>
        private void RadComboBox_DropDownClosed(object sender, System.EventArgs e) {
            var rdbValuePicker = sender as RadComboBox;
            if(rdbValuePicker == null) {
                return;
            }
            rdbValuePicker.ItemsSource = ViewModel.Employees.ToList();
        }

    }
}
