/*
 * Shows a lead history grid with filtering and one-cell copying, using a CampaignHistoryViewModel
 * from the DataContext and translating once it arrives. The checkbox enables the combo, a
 * selection reruns FilterHistory, and unchecking clears Filter before rerunning it.
 * CopyingCellClipboardContent keeps only the current cell and stores its trimmed text, which
 * Copied writes to the clipboard and then clears.
 */
using Leads.ViewModels.Dialogs;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;
using System;

namespace Leads.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for LeadHistoryView.xaml
    /// </summary>
    public partial class LeadHistoryView : System.Windows.Controls.UserControl, WpfControls.Layout.ITranslateView
    {
        private CampaignHistoryViewModel? viewModel;
        private string copyValue = "";
        /// <summary>
        /// Header overrides keyed by column UniqueName, which TranslateNow applies before
        /// translating each header.
        /// </summary>
        System.Collections.Generic.Dictionary<string, string> columnsTexts = new System.Collections.Generic.Dictionary<string, string>();

        public LeadHistoryView()
        {
            InitializeComponent();
            mainGrid.DataContextChanged += MainGrid_DataContextChanged;
        }
        private void MainGrid_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if(ViewModel != null)
            {
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            }
        }
        public CampaignHistoryViewModel? ViewModel
        {
            get
            {
                if (viewModel is null)
                {
                    // The cast runs on first use and is cached, so the first non-null view model
                    // is kept even if DataContext changes later.
                    viewModel = DataContext as CampaignHistoryViewModel;
                }
                return viewModel;
            }
        }

        private void CheckBox_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            cmbFilter.IsEnabled = true;
        }

        private void CheckBox_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Both controls are disabled while the cleared filter is applied. Only the checkbox is
            // re-enabled, so the combo stays off until the box is checked again.
            cmbFilter.IsEnabled = false;
            cbFilterEnabled.IsEnabled = false;
            ViewModel.Filter = null;
            ViewModel.FilterHistory();
            cbFilterEnabled.IsEnabled = true;
        }
        private void RadComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            cmbFilter.IsEnabled = false;
            ViewModel.FilterHistory();
            cmbFilter.IsEnabled = true;
        }

        private void CopyingCellClipboardContent(object? sender, GridViewCellClipboardEventArgs e)
        {
            if (sender is RadGridView datagrid)
            {
                if (datagrid.CurrentCell != null)
                {
                    // This runs for each copied cell, and only the cell with the current cell's
                    // column and row item is allowed. Copying a row with the current cell in its
                    // second column keeps just that cell.
                    if (datagrid.CurrentCell.Column == e.Cell.Column && (datagrid.CurrentCell.DataContext == e.Cell.Item))
                    {
                        e.Cancel = false;

                        var val = "";
                        if (e.Value != null)
                        {
                            val = e.Value.ToString()?.Trim();
                        }
                        copyValue = val;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }

        }

        private void Copied(object? sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            System.Windows.Clipboard.SetText(copyValue);
            // Reset so the next copy starts from an empty value.
            copyValue = "";
        }

        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(mainGrid);

            // Overwrite translation in header column if it has been changed for this view
            foreach (GridViewColumn column in historyGrid.Columns)
            {
                // An entry mapping Date to Changed on sets that header, and the next line
                // translates Changed on rather than the XAML header.
                if (columnsTexts.ContainsKey(column.UniqueName))
                {
                    column.Header = columnsTexts[column.UniqueName];
                }
                column.Header = Translations.Translation.GetTranslation(column.Header);
            }
        }
    }
}
