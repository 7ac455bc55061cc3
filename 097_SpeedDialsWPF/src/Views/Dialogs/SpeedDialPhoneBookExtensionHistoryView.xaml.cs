/*
 * Code-behind for the phone book extension history dialog. When its
 * SpeedDialPhoneBookExtensionHistoryViewModel arrives, the view registers itself as that view
 * model's translation view. Grid copying is cut down to the current cell:
 * CopyingCellClipboardContent cancels the other cells and keeps the trimmed value in copyValue,
 * and Copied then sets the clipboard to that value and resets it. TranslateNow translates the
 * layout and the column headers.
 */
using SpeedDialsWPF.ViewModels.Dialogs;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations.WPF;
using WpfControls.Layout;

namespace SpeedDialsWPF.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SpeedDialPhoneBookExtensionHistoryView.xaml
    /// </summary>
    public partial class SpeedDialPhoneBookExtensionHistoryView : UserControl, ITranslateView
    {

        /// <summary>
        /// Shared between the copy handlers: filled while the grid is copying cells, and emptied
        /// after the clipboard is written.
        /// </summary>
        private string copyValue = string.Empty;

        private Dictionary<string, string> columnsTexts = new Dictionary<string, string>();
        public SpeedDialPhoneBookExtensionHistoryView()
        {
            InitializeComponent();
            historyGrid.DataContextChanged += HistoryGrid_DataContextChanged;
        }

        /// <summary>
        /// Checks this control's DataContext, not the grid's, when the grid reports a change. Any
        /// view model of another type is ignored.
        /// </summary>
        private void HistoryGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext is SpeedDialPhoneBookExtensionHistoryViewModel viewModel)
            {
                viewModel.TranslateView = this;
            }
        }

        /// <summary>
        /// Only the cell that matches the current cell's column and item is copied, and every other
        /// cell is cancelled. For example, a current cell holding "  5001 " stores "5001", and a
        /// null value stores an empty string. Cancel is not touched when the grid or its current
        /// cell is null.
        /// </summary>
        private void CopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            var grid = sender as RadGridView;
            if (grid is not null && grid.CurrentCell is not null)
            {
                if (grid.CurrentCell.Column == e.Cell.Column && grid.CurrentCell.DataContext == e.Cell.Item)
                {
                    e.Cancel = false;
                    string val = "";
                    if (e.Value is not null)
                    {
                        val = e.Value.ToString().Trim();
                    }
                    this.copyValue = val;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Overwrites the clipboard with the one stored value, then empties it, so the next copy
        /// starts from empty text.
        /// </summary>
        private void Copied(object sender, RadRoutedEventArgs e)
        {
            Clipboard.SetText(copyValue);
            copyValue = string.Empty;
        }
        /// <summary>
        /// mainGrid is translated first. For each column, an entry in columnsTexts under its
        /// UniqueName sets the header, and the header is then run through GetTranslation.
        /// </summary>
        public void TranslateNow()
        {
            WPFFormTranslations.Translate(mainGrid);

            foreach (var column in this.historyGrid.Columns)
            {
                if (columnsTexts.ContainsKey(column.UniqueName))
                {
                    column.Header = this.columnsTexts[column.UniqueName];
                }
                column.Header = Translations.Translation.GetTranslation(column.Header);
            }
        }
    }
}
