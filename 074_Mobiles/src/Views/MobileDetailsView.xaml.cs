/*
 * Code-behind for a WPF user control that edits mobile details with Telerik controls, working
 * alongside a MobileDetailsViewModel set as DataContext. The constructor builds the operator logo
 * map, wires event handlers and attaches clipboard and keyboard behaviour to the grids. A
 * DataContext change gives the view model this view for translation, and Loaded reads the view
 * model to fill the operator list, preset the events grid filter and add a validation rule. The
 * remaining handlers filter typed input, react to keys and radio buttons, and pass selection
 * changes back to the view model.
 */
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Mobiles.Providers;
using Mobiles.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Translations.WPF;
using WpfControls.Layout;

namespace Mobiles.Views
{
    /// <summary>
    /// Interaction logic for MobileDetailsView.xaml
    /// </summary>
    public partial class MobileDetailsView : UserControl, ITranslateView
    {
        /// <summary>
        /// Maps each operator to its logo; an operator missing from the map shows no image.
        /// </summary>
        Dictionary<NetworkOperator, BitmapImage> NetworkOperatorLogos = new Dictionary<NetworkOperator, BitmapImage>();

        public MobileDetailsView()
        {
            // Filled before the selection handler is attached, so every lookup sees the complete
            // map.
            InitializeNetworkOperatorLogos();

            InitializeComponent();

            cmbNetworkOperator.SelectionChanged += CmbNetworkOperator_SelectionChanged;

            // Set through the Telerik type rather than on a control instance, giving two seconds
            // between keystrokes before typed-prefix search starts over.
            Telerik.Windows.Controls.TextSearch.AutoCompleteTimeout = TimeSpan.FromSeconds(2);

            cmbCompany.KeyDown += CmbCompany_KeyDown;

            Loaded += MobileDetailsView_Loaded;
            this.DataContextChanged += MobileDetailsView_DataContextChanged;

            // One handler serves all five grids, so copying in any of them yields only the current
            // cell.
            mobileCardsGrid.CopyingCellClipboardContent += CopyingCellClipboardContent;
            replacementCardsGrid.CopyingCellClipboardContent += CopyingCellClipboardContent;
            subscriptionAddonsGrid.CopyingCellClipboardContent += CopyingCellClipboardContent;
            mobileProfilesGrid.CopyingCellClipboardContent += CopyingCellClipboardContent;
            mobileProfileActionHistoryGrid.CopyingCellClipboardContent += CopyingCellClipboardContent;
            mobileCardsGrid.KeyboardCommandProvider = new CardListKeyboardCommandProvider(mobileCardsGrid);
        }

        /// <summary>
        /// This handler registers the view with the new DataContext when it is a
        /// MobileDetailsViewModel; any other or null DataContext is skipped.
        /// </summary>
        private void MobileDetailsView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = DataContext as MobileDetailsViewModel;
            if (viewModel != null)
                viewModel.TranslateView = this;
            // Runs whether or not the new DataContext is a view model.
            this.TranslateNow();
        }

        private void RadDataBar_Loaded(object sender, RoutedEventArgs e)
        {
            var dataBar = sender as RadDataBar;
            // Colour comes from the fill ratio: 30 of 100 gives 0.3, so LimeGreen; 70 of 100 stays
            // YellowGreen; 100 of 100 reaches Maximum and turns OrangeRed. This runs only on
            // Loaded.
            double percent = dataBar.Value / dataBar.Maximum;

            Brush brush = Brushes.YellowGreen;
            if (percent < 0.5)
            {
                brush = Brushes.LimeGreen;
            }
            else if (dataBar.Value >= dataBar.Maximum)
            {
                brush = Brushes.OrangeRed;
            }

            dataBar.ValueBrush = brush;
        }

        private void CopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            var grid = sender as RadGridView;

            if (grid != null && grid.CurrentCell != null)
            {
                // Cells other than the current cell are cancelled. If there is no grid or no
                // current cell, e.Cancel is left untouched.
                if (grid.CurrentCell.Column == e.Cell.Column && grid.CurrentCell.DataContext == e.Cell.Item)
                {
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        private void CmbCompany_KeyDown(object sender, KeyEventArgs e)
        {
            var comboBox = sender as RadComboBox;
            if (comboBox != null)
            {
                // Any other key opens the drop-down so matches show while typing. Return, Tab and
                // Escape are left alone so they can commit, move focus or close.
                if (!comboBox.IsDropDownOpen && e.Key != Key.Return && e.Key != Key.Tab && e.Key != Key.Escape)
                {
                    comboBox.IsDropDownOpen = true;
                }
            }
        }

        private void MobileDetailsView_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> emergencyNumbers = new List<string>();
            var vm = DataContext as MobileDetailsViewModel;
            if (vm != null)
            {
                // Without a view model this list stays empty, and the validation rule below is
                // still added with no numbers.
                emergencyNumbers = vm.SupportData.EmergencyNumbers.Select(en => en.Number).ToList();

                // These three operator IDs are offered every NetworkOperator value; any other ID
                // gets a single fixed value.
                if (vm.WLOperatorID == 1 || vm.WLOperatorID == 71 || vm.WLOperatorID == 74)
                {
                    var items = Enum.GetValues(typeof(NetworkOperator)).Cast<NetworkOperator>();
                    cmbNetworkOperator.ItemsSource = items;
                }
                else
                {
                    cmbNetworkOperator.ItemsSource = new List<NetworkOperator>() { Contracts.Enums.NetworkOperator.Telia };
                }


                // The column is looked up by the DTO property name, and the filter is only set if
                // that column exists.
                Telerik.Windows.Controls.GridViewColumn columnHandleddate = mobileEventsGrid.Columns[nameof(MobileEventLogDTO.HandledDate)];
                if (columnHandleddate != null)
                {
                    IColumnFilterDescriptor descriptor = columnHandleddate.ColumnFilterDescriptor;
                    // Notifications are suspended so the three filter settings apply together as
                    // one refresh. The result keeps rows whose HandledDate is null OR later than
                    // seven days before now in UTC: a row handled three days ago stays visible,
                    // one handled ten days ago is hidden.
                    descriptor.SuspendNotifications();
                    descriptor.FieldFilter.Filter2.Operator = FilterOperator.IsGreaterThan;
                    descriptor.FieldFilter.Filter2.Value = DateTime.UtcNow.AddDays(-7);
                    descriptor.FieldFilter.LogicalOperator = FilterCompositionLogicalOperator.Or;
                    descriptor.FieldFilter.Filter1.Operator = FilterOperator.IsNull;
                    descriptor.ResumeNotifications();
                }
            }
            // The extension value is checked against the emergency numbers and rejected with this
            // message when it matches one.
            extensionValue.ValidationRules.Add(new Validators.IllegalTextValidation(emergencyNumbers, "This is an emergency or public service number."));
        }

        private void InitializeNetworkOperatorLogos()
        {
            // Pack URI pointing at the Images folder of the Mobiles assembly.
            var uriString = "pack://application:,,,/Mobiles;component/Images/";

            // Dictionary.Add throws on a repeated key, so these entries can only be added once per
            // instance, as the constructor does.
            NetworkOperatorLogos.Add(NetworkOperator.Telia, new BitmapImage(new Uri(uriString + "NetworkOperatorSYSAZA.png")));
            NetworkOperatorLogos.Add(NetworkOperator.LorvaNo, new BitmapImage(new Uri(uriString + "NetworkOperatorLorvano.png")));
        }

        private void CmbNetworkOperator_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BitmapImage source = null;

            // The item is parsed back from its text. An empty selection, unparsable text or an
            // operator without a logo leaves source null and clears the image. The view model is
            // notified in every case.
            if (e.AddedItems.Count > 0)
            {
                if (Enum.TryParse<NetworkOperator>(e.AddedItems[0].ToString(), out NetworkOperator networkOperator))
                {
                    NetworkOperatorLogos.TryGetValue(networkOperator, out source);
                }
            }

            imgNetworkOperator.Source = source;
            (DataContext as MobileDetailsViewModel).NetworkOperatorChanged();
        }

        private void NumberDecimalValidationTextbox(object sender, TextCompositionEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Text) || string.IsNullOrWhiteSpace(e.Text))
            {
                e.Handled = false;
            }
            // Accepts one digit, optionally followed by "." or "," and one or two digits. For
            // example "7" and "7,25" pass, while "a" or a lone "," fails and is marked handled,
            // which blocks it.
            Regex regex = new Regex(@"^[0-9]([.,][0-9]{1,2})?$");
            if (regex.IsMatch(e.Text) && !(e.Text == "." && ((TextBox)sender).Text.Contains(e.Text)))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Text) || string.IsNullOrWhiteSpace(e.Text))
            {
                e.Handled = true;
            }
            // Only digits pass; setting Handled to true stops the text from reaching the box.
            Regex regex = new Regex(@"^[0-9]*$");
            if (regex.IsMatch(e.Text))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void gridMain_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Reads the live keyboard state instead of e.Key. Ctrl+S moves focus to the mobile
            // number box, and Delete anywhere inside gridMain asks the view model to remove a
            // closed card.
            if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                && Keyboard.IsKeyDown(Key.S))
            {
                txtMobileNumber.Focus();
            }
            else if (Keyboard.IsKeyDown(Key.Delete))
            {
                (DataContext as MobileDetailsViewModel).RemoveClosedCard();
            }
        }

        private void rbApnDataAPN_Checked(object sender, RoutedEventArgs e)
        {
            // APN: the IP text box is shown and editable, and the public IP picker is hidden.
            txtIPNumber.Visibility = Visibility.Visible;
            cbbPublicIpNumber.Visibility = Visibility.Collapsed;
            txtIPNumber.IsEnabled = true;
        }

        private void rbApnDataPublicIP_Checked(object sender, RoutedEventArgs e)
        {
            // Public IP: the picker replaces the text box.
            txtIPNumber.Visibility = Visibility.Collapsed;
            cbbPublicIpNumber.Visibility = Visibility.Visible;
            txtIPNumber.IsEnabled = true;
        }

        private void rbApnDataNone_Checked(object sender, RoutedEventArgs e)
        {
            // None: the text box stays visible but cannot be edited.
            txtIPNumber.Visibility = Visibility.Visible;
            cbbPublicIpNumber.Visibility = Visibility.Collapsed;
            txtIPNumber.IsEnabled = false;
        }

        private void cbbSpeedStopInclusions_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            var vm = DataContext as MobileDetailsViewModel;
            // Without a view model the change is ignored.
            if (vm == null)
                return;

            vm.SpeedStopSelectionChanged();
        }

        public void TranslateNow()
        {
            // Applies translations to the gridMain subtree. It is called on every DataContext
            // change and is reachable from the view model through TranslateView.
            gridMain.Translate();
        }
    }
}
