using CompanyService.Contracts.DTOs;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using NumberCentral.ViewModels.Dialogs;
using Telerik.Windows.Controls;

namespace NumberCentral.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for WLConfigDetailView.xaml
    /// </summary>
    public partial class WLConfigDetailView : UserControl
    {
        /// <summary>
        /// Code-behind that fills the company dropdown for the operator chosen in the dialog.
        /// </summary>
        public WLConfigDetailView()
        {
            InitializeComponent();
        }

        public WLConfigDetailViewModel ViewModel => DataContext as WLConfigDetailViewModel;

        private void RadComboBox_DropDownOpened(object sender, EventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            if (!(sender is RadComboBox comboBox))
            {
                return;
            }

            // A missing config or operator Id 0 falls back to 1; AllCompanies must hold key 1, or
            // the lookup throws.
            int operatorId = ViewModel.SelectedWLConfig?.WLOperatorId ?? 1;
            if (operatorId == 0)
            {
                operatorId = 1;
            }

            comboBox.ItemsSource = ViewModel.AllCompanies[operatorId].ToList();
        }

        /// <summary>
        /// An operator with no entry in AllCompanies gets an empty company list; SelectedWLConfig
        /// must be set here.
        /// </summary>
        private void RadComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            if (ViewModel.AllCompanies.TryGetValue(ViewModel.SelectedWLConfig.WLOperatorId, out _))
            {
                ViewModel.Companies = ViewModel.AllCompanies[ViewModel.SelectedWLConfig.WLOperatorId];
            }
            else
            {
                ViewModel.Companies = new();
            }
        }
    }
}
