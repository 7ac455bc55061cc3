/*
 * Code-behind for the phone-book history grid. It limits clipboard copying to the current cell and
 * translates the grid and its column headers. CopyingCellClipboardContent stores the trimmed text
 * of the current cell in copyValue and cancels every other cell. Copied then writes that text to
 * the clipboard and resets it, so the two handlers must run in that order. The view registers
 * itself as the view model's translator once its data context is set.
 */
using SpeedDialsWPF.ViewModels.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SpeedDialsWPF.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SpeedDialPhoneBookHistoryView.xaml
    /// </summary>
    public partial class SpeedDialPhoneBookHistoryView : UserControl, WpfControls.Layout.ITranslateView
    {
        /// <summary>
        /// State shared between the two copy handlers: it is filled while the cells are copied and
        /// emptied once the copy is done.
        /// </summary>
        private string copyValue = "";
        /// <summary>
        /// Maps a column's UniqueName to replacement header text that is applied before
        /// translation.
        /// </summary>
        private Dictionary<string, string> columnsTexts = new Dictionary<string, string>();

        public SpeedDialPhoneBookHistoryView()
        {
            InitializeComponent();
            historyGrid.DataContextChanged += HistoryGrid_DataContextChanged;
        }

        private void HistoryGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SpeedDialPhoneBookHistoryViewModel viewModel = this.DataContext as SpeedDialPhoneBookHistoryViewModel;
            if (viewModel != null)
            {
                viewModel.TranslateView = this;
            }
        }

        #region CopyRows

        /// <summary>
        /// Cancels the copying of the cell content of not selected cells.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            RadGridView grid = sender as RadGridView;
            if (grid != null)
            {
                // If the sender is not a RadGridView or has no current cell, e.Cancel is left
                // unchanged and the grid's default copying applies.
                if (grid.CurrentCell != null)
                {
                    if (grid.CurrentCell.Column == e.Cell.Column && grid.CurrentCell.DataContext == e.Cell.Item)
                    {
                        e.Cancel = false;

                        string value = "";
                        // A null cell value becomes an empty string, and other values are trimmed,
                        // so " 123 " is copied as "123".
                        if (e.Value != null)
                        {
                            value = e.Value.ToString().Trim();
                        }

                        copyValue = value;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the *copyValue* of the cell content to the Clipboard.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Copied(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // This replaces whatever the grid placed on the clipboard with just the current cell's
            // text.
            Clipboard.SetText(copyValue);
            copyValue = "";
        }
       
        #endregion CopyRows

        #region Translate
       
        public void TranslateNow()
        {   
            Translations.WPF.WPFFormTranslations.Translate(mainGrid);

            foreach (Telerik.Windows.Controls.GridViewColumn col in historyGrid.Columns)
            {
                // A mapped header is restored first and then translated. A column that is not in
                // the map has its existing header translated, so repeated calls translate an
                // already translated header.
                if (columnsTexts.ContainsKey(col.UniqueName))
                {
                    col.Header = columnsTexts[col.UniqueName];
                }
                col.Header = Translations.Translation.GetTranslation(col.Header);
            }
        } 

        #endregion
    }
}
