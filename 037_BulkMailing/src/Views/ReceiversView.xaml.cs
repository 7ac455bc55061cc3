/*
 * Code-behind for the recipients view. Pressing Delete in the recipients grid collects the
 * selected Recipient rows and passes them to the view model's DeleteReceivers. Typing in the
 * company combo box opens its drop-down.
 */
using BulkMailing.Models;
using BulkMailing.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace BulkMailing.Views
{
    /// <summary>
    /// Interaction logic for ReceiversView.xaml
    /// </summary>
    public partial class ReceiversView : UserControl
    {
        private ReceiversViewModel viewModel;
        public ReceiversView()
        {
            InitializeComponent();
            // TextSearch.AutoCompleteTimeout is static, so the two-second window applies to
            // Telerik text search across the whole process, not only in this view.
            Telerik.Windows.Controls.TextSearch.AutoCompleteTimeout = TimeSpan.FromSeconds(2);
            cmbCompany.KeyDown += CmbCompany_KeyDown;
        }

        private void recipientsToSendGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The view model is read from DataContext on every key press, so it follows any later
            // change of DataContext.
            viewModel = DataContext as ReceiversViewModel;
            if (e.Key == Key.Delete)
            {
                if (recipientsToSendGrid.SelectedItems.Count > 0)
                {
                    List<Recipient> recipients = new List<Recipient>();
                    // Selected items that are not Recipient objects are skipped; the event is not
                    // marked handled, so the grid still processes the key afterwards.
                    foreach (var selectedItem in recipientsToSendGrid.SelectedItems)
                    {
                        Recipient? rec = selectedItem as Recipient;
                        if (rec != null)
                        {
                            recipients.Add(rec);
                        }
                    }
                    viewModel.DeleteReceivers(recipients);
                }
            }
        }

        private void CmbCompany_KeyDown(object sender, KeyEventArgs e)
        {
            // Check if the pressed key is a character key (not a special key like Enter, Tab, Escape, etc.)
            // This ensures we don't open the dropdown when pressing Enter to select an item
            RadComboBox? comboBox = sender as RadComboBox;
            if (comboBox != null && !comboBox.IsDropDownOpen && 
                e.Key != Key.Return && 
                e.Key != Key.Tab && 
                e.Key != Key.Escape)
            {
                // Any other key, including the arrow keys, opens the drop-down while it is closed.
                comboBox.IsDropDownOpen = true;
            }
        }
    }
}
