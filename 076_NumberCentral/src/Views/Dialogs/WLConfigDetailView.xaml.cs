/*
 * Fills company combo boxes from the WL operator of the config being edited. Both handlers read
 * the DataContext as a WLConfigDetailViewModel and look up the selected config's WLOperatorId in
 * the view model's AllCompanies map. When the drop-down opens, the list found goes straight into
 * the opened combo box's ItemsSource. When the selection changes, it is written to the view
 * model's Companies property instead. Both handlers return at once when the DataContext is not
 * that view model.
 */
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
        public WLConfigDetailView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Re-read from DataContext on every access, so it is null whenever the DataContext is of
        /// another type.
        /// </summary>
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

            // A missing config or operator Id 0 falls back to 1; an operator with no entry in
            // AllCompanies gets an empty list.
            int operatorId = ViewModel.SelectedWLConfig?.WLOperatorId ?? 1;
            if (operatorId == 0)
            {
                operatorId = 1;
            }

            if (ViewModel.AllCompanies.TryGetValue(operatorId, out var companies))
            {
                // ToList hands the combo box a new list rather than the collection held in
                // AllCompanies.
                comboBox.ItemsSource = companies.ToList();
            }
            else
            {
                comboBox.ItemsSource = Array.Empty<object>();
            }
        }

        private void RadComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            // Uses the operator Id exactly as stored, without the fallback from 0 to 1 that the
            // drop-down handler applies.
            if (ViewModel.AllCompanies.TryGetValue(ViewModel.SelectedWLConfig.WLOperatorId, out _))
            {
                ViewModel.Companies = ViewModel.AllCompanies[ViewModel.SelectedWLConfig.WLOperatorId];
            }
            else
            {
                // An operator with no entry gets a new empty collection rather than null.
                ViewModel.Companies = new();
            }
        }
    }
}
