/*
 * Code-behind for a vertical mobile options form that mirrors the horizontal view's handlers. It
 * registers for translation with a MobileListViewModel DataContext. It switches the IP entry
 * between a text box and a public IP combo according to the APN radio buttons. It opens the
 * company drop-down on typing and forwards speed-stop updates to the view model. It also fills
 * missing voicemail extensions on the selected mobile when one voicemail type is chosen.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Mobiles.ViewModels;
using Telerik.Windows.Automation.Peers;
using WpfControls.Layout;

namespace Mobiles.Views
{
    public partial class MobileOptionsVerticalView : UserControl, ITranslateView
    {
        public MobileOptionsVerticalView()
        {
            InitializeComponent();
            this.cmbCompany.KeyDown += CmbCompany_KeyDown;
            this.DataContextChanged += MobileOptionsVerticalView_DataContextChanged;
        }

        private void MobileOptionsVerticalView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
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
            // Only digits and spaces pass. For example, "12 3" gets through, while "a" is marked
            // handled and blocked. An empty string matches and passes.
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

        private void CmbCompany_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var combo = sender as Telerik.Windows.Controls.RadComboBox;
            if (combo != null && !combo.IsDropDownOpen)
            {
                // Return, Tab and Escape keep their normal behavior. Any other key opens a closed
                // drop-down.
                if (e.Key != Key.Return && e.Key != Key.Tab && e.Key != Key.Escape)
                {
                    combo.IsDropDownOpen = true;
                }
            }

        }
        private void cbbSpeedStopInclusions_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            var vm = this.DataContext as MobileListViewModel;
            // Without a MobileListViewModel context, the update is ignored.
            if (vm == null) { return; }

            vm.SpeedStopSelectionChanged();
        }

        private void VoicemailType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Defaults are filled only for the "zalmenix" type; any other selection, or no
            // selection, leaves the extensions untouched.
            if (((Telerik.Windows.Controls.RadComboBox)sender).SelectedValue?.ToString() != "zalmenix") { return; }
            MobileListViewModel mobileListViewModel = this.DataContext as MobileListViewModel;
            if (mobileListViewModel == null) { return; }

            // Only null extensions are filled, so a value already present is kept, even an empty
            // string. This step assumes SelectedMobile and its PBXSetup are set.
            if (mobileListViewModel.SelectedMobile.PBXSetup.UnavailExtension == null)
                mobileListViewModel.SelectedMobile.PBXSetup.UnavailExtension = "12345678";
            if (mobileListViewModel.SelectedMobile.PBXSetup.BusyExtension == null)
                mobileListViewModel.SelectedMobile.PBXSetup.BusyExtension = "12345678";
            if (mobileListViewModel.SelectedMobile.PBXSetup.DNDExtension == null)
                mobileListViewModel.SelectedMobile.PBXSetup.DNDExtension = "12345678";
        }

        /// <summary>
        /// interface method to update translations
        /// </summary>
        public void TranslateNow()
        {
            // Translates the controls under mainGrid in place.
            Translations.WPF.WPFFormTranslations.Translate(this.mainGrid);
        }
    }
}
