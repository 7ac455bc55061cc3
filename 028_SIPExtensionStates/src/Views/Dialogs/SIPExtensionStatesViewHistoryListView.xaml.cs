/*
 * Code-behind for the paged history dialog. It handles the filter checkbox, the filter combo, the
 * page combo and the previous/next buttons by setting the view model's Filter and CurrentPage and
 * awaiting GetHistory. Around each reload it clears the view model's SelectionChangedEventEnabled
 * flag and sets it again afterwards. That keeps page combo changes made by the code itself from
 * starting a second reload. It also limits clipboard copies to the current cell's trimmed text,
 * and it translates the form and the grid column headers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SIPExtensionStates.ViewModels.Dialogs;
using SIPExtensionStates.Presentation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows;
using WpfControls.Layout;
using Translations;

namespace SIPExtensionStates.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SIPExtensionStatesViewHistoryList.xaml
    /// </summary>
    public partial class SIPExtensionStatesViewHistoryListView : System.Windows.Controls.UserControl, ITranslateView
    {
        private SIPExtensionStatesViewHistoryListViewModel viewModel;
        private string copyValue = "";

        /// <summary>
        /// Optional stored header texts keyed by column UniqueName; an entry makes TranslateNow
        /// translate from that text instead of from the column's current header.
        /// </summary>
        Dictionary<string, string> columnsTexts = new Dictionary<string, string>();

        public SIPExtensionStatesViewHistoryListView()
        {
            InitializeComponent();
            this.historyGrid.DataContextChanged += HistoryGrid_DataContextChanged;
        }

        private void HistoryGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Bind in the case of a change on DataContext
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            }
        }

        public SIPExtensionStatesViewHistoryListViewModel ViewModel
        {
            get
            {
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as SIPExtensionStatesViewHistoryListViewModel;
                }
                return this.viewModel;
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Checking only enables the filter combo; the history is reloaded once a filter is
            // picked there.
            cmbFilter.IsEnabled = true;
        }

        private async void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking clears the filter and returns to page 1. The checkbox is disabled during
            // the reload so it cannot be toggled mid-load. The page combo is set back to its first
            // entry while the flag still blocks its handler.
            ViewModel.SelectionChangedEventEnabled = false;
            cmbFilter.IsEnabled = false;
            cbFilterEnabled.IsEnabled = false;
            ViewModel.Filter = null;
            ViewModel.CurrentPage = 1;
            await ViewModel.GetHistory();
            cmbPage.SelectedIndex = 0;
            cbFilterEnabled.IsEnabled = true;
            ViewModel.SelectionChangedEventEnabled = true;
        }

        private async void btnPrevPage_Click(object sender, RoutedEventArgs e)
        {
            // Moves back only while above page 1. CurrentPage is kept and written back after
            // GetHistory, so the page chosen here is the value left in place.
            if (ViewModel.CurrentPage > 1)
            {
                ViewModel.SelectionChangedEventEnabled = false;
                ViewModel.CurrentPage--;
                int page = ViewModel.CurrentPage;
                await ViewModel.GetHistory();
                ViewModel.CurrentPage = page;
                ViewModel.SelectionChangedEventEnabled = true;
            }

        }
        private async void btnNextPage_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors the previous-page handler, moving forward only while below TotalPages.
            if (ViewModel.CurrentPage < ViewModel.TotalPages)
            {
                ViewModel.SelectionChangedEventEnabled = false;
                ViewModel.CurrentPage++;
                int page = ViewModel.CurrentPage;
                await ViewModel.GetHistory();
                ViewModel.CurrentPage = page;
                ViewModel.SelectionChangedEventEnabled = true;
            }
        }

        private async void RadComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A new filter choice restarts at page 1 and resets the page combo; this handler has
            // no flag check of its own.
            ViewModel.SelectionChangedEventEnabled = false;
            cmbFilter.IsEnabled = false;
            ViewModel.CurrentPage = 1;
            await ViewModel.GetHistory();
            cmbPage.SelectedIndex = 0;
            cmbFilter.IsEnabled = true;
            ViewModel.SelectionChangedEventEnabled = true;
        }

        private async void RadComboBoxPage_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Skipped while another handler is reloading, since those handlers change the page
            // combo themselves.
            if (ViewModel.SelectionChangedEventEnabled)
            {
                ViewModel.SelectionChangedEventEnabled = false;
                cmbFilter.IsEnabled = false;
                int page = ViewModel.CurrentPage;
                await ViewModel.GetHistory();
                ViewModel.CurrentPage = page;
                cmbFilter.IsEnabled = true;
                ViewModel.SelectionChangedEventEnabled = true;
            }
        }

        private void CopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            RadGridView selectedGrid = sender as RadGridView;
            if (selectedGrid != null)
            {
                if (selectedGrid.CurrentCell != null)
                {
                    // Only the cell that is both current and the one being copied is let through,
                    // and its trimmed text (empty for null) is kept for Copied. Every other cell
                    // is cancelled. When the grid has no current cell, nothing is cancelled or
                    // stored.
                    if (selectedGrid.CurrentCell.Column == e.Cell.Column && selectedGrid.CurrentCell.DataContext == e.Cell.Item)
                    {
                        e.Cancel = false;
                        string newValue = "";
                        if (e.Value != null)
                        {
                            newValue = e.Value.ToString().Trim();
                        }
                        copyValue = newValue;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        private void Copied(object sender, RadRoutedEventArgs e)
        {
            // Writes the stored text to the clipboard and clears it for the next copy.
            Clipboard.SetText(copyValue);
            copyValue = "";
        }

        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(this.mainGrid);

            foreach (Telerik.Windows.Controls.GridViewColumn col in this.historyGrid.Columns)
            {
                // Resetting from the stored text first keeps a header from being translated again
                // from an already translated value.
                if (columnsTexts.ContainsKey(col.UniqueName))
                {
                    col.Header = columnsTexts[col.UniqueName];
                }
                col.Header = Translation.GetTranslation(col.Header);
            }
        }
    }
}
