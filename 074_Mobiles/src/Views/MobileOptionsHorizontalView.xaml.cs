/*
 * Code-behind for a horizontal mobile options form. Whenever its DataContext becomes a
 * MobileListViewModel, it registers itself with that view model for translation. The radio-button
 * handlers switch between a free-text IP box and a public IP combo box. Typing in the company
 * combo opens its drop-down. Speed-stop binding updates are forwarded to the view model.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Mobiles.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using WpfControls.Layout;

namespace Mobiles.Views
{
    public partial class MobileOptionsHorizontalView : UserControl, ITranslateView
    {
        public MobileOptionsHorizontalView()
        {
            InitializeComponent();
            this.cmbCompany.KeyDown += CmbCompany_KeyDown;
            this.DataContextChanged += MobileOptionsHorizontalView_DataContextChanged;
        }
        private void MobileOptionsHorizontalView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var vm = this.DataContext as MobileListViewModel;
            // Runs on every DataContext change. A context of another type, or null, is skipped.
            vm?.AddTranslateView(this);
        }

        private void NumberValidationTextBox(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Text) || string.IsNullOrWhiteSpace(e.Text))
            {
                e.Handled = false;
            }
            var regex = new Regex("^[0-9 ]*$"); //regex that matches allowed text
            // Only digits and spaces pass. For example, "12 3" gets through, while "a" or "-" is
            // marked handled and so never reaches the box. An empty string matches and passes.
            if (regex.IsMatch(e.Text))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void rbApnDataAPN_Checked(object sender, RoutedEventArgs e)
        {
            // APN mode shows the IP text box as editable and hides the public IP combo.
            txtIPNumber.Visibility = Visibility.Visible;
            cbbPublicIpNumber.Visibility = Visibility.Hidden;
            txtIPNumber.IsEnabled = true;
        }

        private void rbApnDataPublicIP_Checked(object sender, RoutedEventArgs e)
        {
            // Public IP mode swaps in the combo so an address is picked rather than typed.
            txtIPNumber.Visibility = Visibility.Hidden;
            cbbPublicIpNumber.Visibility = Visibility.Visible;
            txtIPNumber.IsEnabled = true;
        }

        private void rbApnDataNone_Checked(object sender, RoutedEventArgs e)
        {
            // With no APN data, the text box stays visible but is disabled, so it cannot be
            // edited.
            txtIPNumber.Visibility = Visibility.Visible;
            cbbPublicIpNumber.Visibility = Visibility.Hidden;
            txtIPNumber.IsEnabled = false;
        }

        private void CmbCompany_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            var combo = sender as Telerik.Windows.Controls.RadComboBox;
            if (combo != null && !combo.IsDropDownOpen) {
                // Return, Tab and Escape are excluded so they keep their commit, move and close
                // behavior. Any other key opens a closed drop-down.
                if (e.Key != Key.Return && e.Key != Key.Tab && e.Key != Key.Escape) {
                    combo.IsDropDownOpen = true;
                }
            }
           
        }

        private void cbbSpeedStopInclusions_SourceUpdated(object sender, DataTransferEventArgs e) {
            var vm = this.DataContext as MobileListViewModel;
            // Without a MobileListViewModel context, the update is ignored.
            if (vm == null) { return; }

            vm.SpeedStopSelectionChanged();
        }

        /// <summary>
        /// interface method to update translations
        /// </summary>
        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(this.mainGrid);
        }
    }
}
