/*
 * Code-behind for a history dialog with two grids. One is a paged "new" history loaded
 * asynchronously through the view model; the other is an "old" history that is filtered in place
 * and loaded when its tab is selected. Filter check boxes and combo boxes trigger reloads, and the
 * view model's SelectionChangedEventEnabled flag is cleared around each paged reload so the page
 * combo box's own handler ignores the selection changes those reloads cause. The view also
 * restricts copying to the current cell, holding the value in copyValue between the copying and
 * copied events, and translates both grids' column headers.
 */
using SIPExtensionSystem.ViewModels.Dialogs;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls.Controls;
using Caliburn.Micro;
using System.Windows.Controls;
using System.Windows;
using WpfControls.Layout;
using System;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;

namespace SIPExtensionSystem.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SIPExtensionViewHistoryListView.xaml
    /// </summary>
    public partial class SIPExtensionViewHistoryListView : UserControl, ITranslateView
    {
        private SIPExtensionSystem.ViewModels.Dialogs.SIPExtensionViewHistoryListViewModel viewModel;

        /// <summary>
        /// Text captured by CopyingCellClipboardContent and placed on the clipboard by Copied,
        /// which then resets it to "".
        /// </summary>
        private string copyValue = "";
        public SIPExtensionViewHistoryListView()
        {
            InitializeComponent();
            this.mainGrid.DataContextChanged += this.MainGrid_DataContextChanged;
        }

        private void MainGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.TranslateView = this;
                this.ViewModel.TranslateNow();
            }
        }

        public SIPExtensionSystem.ViewModels.Dialogs.SIPExtensionViewHistoryListViewModel ViewModel
        {
            get
            {
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as SIPExtensionSystem.ViewModels.Dialogs.SIPExtensionViewHistoryListViewModel;
                }
                return this.viewModel;
            }
        }

        private void CheckBoxNew_Checked(object sender, RoutedEventArgs e)
        {
            cmbFilterNew.IsEnabled = true;
        }
        private void CheckBoxOld_Checked(object sender, RoutedEventArgs e)
        {
            cmbFilterOld.IsEnabled = true;
        }

        private async void CheckBoxNew_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clearing the flag first keeps RadComboBoxPage_SelectionChanged from loading again
            // while the filter is reset, page 1 is loaded and cmbPage is moved to its first entry.
            this.ViewModel.SelectionChangedEventEnabled = false;
            cmbFilterNew.IsEnabled = false;
            cbFilterEnabledNew.IsEnabled = false;
            this.ViewModel.FilterNew = null;
            this.ViewModel.CurrentPage = 1;
            await this.ViewModel.GetHistoryNew();
            cmbPage.SelectedIndex = 0; // this needs to start at 0!
            cbFilterEnabledNew.IsEnabled = true;
            this.ViewModel.SelectionChangedEventEnabled = true;
        }

        private void CheckBoxOld_Unchecked(object sender, RoutedEventArgs e)
        {
            // The old history is filtered synchronously, so no paging flag is involved here.
            cmbFilterOld.IsEnabled = false;
            cbFilterEnabledOld.IsEnabled = false;
            this.ViewModel.FilterOld = null;
            this.ViewModel.FilterOldHistory();
            cbFilterEnabledOld.IsEnabled = true;
        }

        private async void btnPrevPage_Click(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.CurrentPage > 1)
            {
                this.ViewModel.SelectionChangedEventEnabled = false;
                this.ViewModel.CurrentPage--;
                // The requested page is saved and written back after the load, so CurrentPage
                // stays the page asked for even if it changes during the load.
                int tmp = this.ViewModel.CurrentPage;
                await this.ViewModel.GetHistoryNew();
                this.ViewModel.CurrentPage = tmp;
                this.ViewModel.SelectionChangedEventEnabled = true;
            }
        }

        private async void btnNextPage_Click(object sender, RoutedEventArgs e)
        {
            // Only moves forward while the current page is below TotalPages; on page 3 of 3, for
            // example, the click does nothing.
            if (this.ViewModel.CurrentPage < this.ViewModel.TotalPages)
            {
                this.ViewModel.SelectionChangedEventEnabled = false;
                this.ViewModel.CurrentPage++;
                int tmp = this.ViewModel.CurrentPage;
                await this.ViewModel.GetHistoryNew();
                this.ViewModel.CurrentPage = tmp;
                this.ViewModel.SelectionChangedEventEnabled = true;
            }
        }

        private async void RadComboBoxNew_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.ViewModel.SelectionChangedEventEnabled = false;
            cmbFilterNew.IsEnabled = false;
            this.ViewModel.CurrentPage = 1;
            await this.ViewModel.GetHistoryNew();
            cmbPage.SelectedIndex = 0; // this needs to start at 0!
            cmbFilterNew.IsEnabled = true;
            this.ViewModel.SelectionChangedEventEnabled = true;
        }

        private void RadComboBoxOld_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            cmbFilterOld.IsEnabled = false;
            this.ViewModel.FilterOldHistory();
            cmbFilterOld.IsEnabled = true;
        }

        private async void RadComboBoxPage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Acts only while the flag is set, so selection changes made during the other
            // handlers' reloads are ignored. The page to load is read from CurrentPage, which is
            // saved and restored around the load.
            if (this.ViewModel.SelectionChangedEventEnabled)
            {
                this.ViewModel.SelectionChangedEventEnabled = false;
                cmbFilterNew.IsEnabled = false;
                int tmp = this.ViewModel.CurrentPage;
                await this.ViewModel.GetHistoryNew();
                this.ViewModel.CurrentPage = tmp;
                cmbFilterNew.IsEnabled = true;
                this.ViewModel.SelectionChangedEventEnabled = true;
            }
        }

        /// <summary>
        /// Header text stored per column UniqueName. When an entry exists, translation starts from
        /// it instead of the header currently shown.
        /// </summary>
        private Dictionary<string, string> columnsTexts = new Dictionary<string, string> ();
        public void TranslateNow()
        {
            Translations.WPF.WPFFormTranslations.Translate(this.mainGrid);
            foreach (Telerik.Windows.Controls.GridViewColumn column in this.historyGridNew.Columns)
            {
                if (columnsTexts.ContainsKey(column.UniqueName))
                {
                    column.Header = columnsTexts[column.UniqueName];
                }
                column.Header = Translations.Translation.GetTranslation(column.Header);
            }
            foreach (Telerik.Windows.Controls.GridViewColumn column in this.historyGridOld.Columns)
            {
                if (columnsTexts.ContainsKey(column.UniqueName))
                {
                    column.Header = columnsTexts[column.UniqueName];
                }
                column.Header = Translations.Translation.GetTranslation(column.Header);
            }
        }

        private void CopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            RadGridView radGridView = sender as RadGridView;
            if (radGridView != null && radGridView.CurrentCell != null)
            {
                // Only the grid's current cell may be copied, and every other cell in the copy is
                // cancelled. The current cell's value is trimmed, or becomes "" when null, and is
                // held for Copied. If the sender is not a RadGridView or has no current cell, the
                // event is left as is.
                if (radGridView.CurrentCell.Column == e.Cell.Column && radGridView.CurrentCell.DataContext == e.Cell.Item)
                {
                    e.Cancel = false;
                    string valueToCopy = "";

                    if (e.Value != null)
                    {
                        valueToCopy = e.Value.ToString().Trim();
                    }
                    
                    this.copyValue = valueToCopy;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }
        private void Copied(object sender, RadRoutedEventArgs e)
        {
            // Overwrites the clipboard with the captured text, which is "" when no current cell
            // was copied, then resets it.
            Clipboard.SetText(this.copyValue);
            this.copyValue = "";
        }

        private async void RadTabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Loads the old history each time the tab named oldHistoryTab becomes selected, so
            // returning to that tab reloads it.
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is RadTabItem && (e.AddedItems[0] as RadTabItem).Name == "oldHistoryTab")
            {
                await this.ViewModel.GetHistoryOld();
            }
        }
    }
}
