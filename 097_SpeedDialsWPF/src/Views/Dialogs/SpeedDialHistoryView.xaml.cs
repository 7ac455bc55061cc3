/*
 * Code-behind for a history dialog with a grid. It registers itself as the translation view of its
 * SpeedDialHistoryViewModel, limits grid copying to the single current cell, and translates its
 * layout and column headers on request. Copying runs in two steps that share copyValue:
 * CopyingCellClipboardContent stores the trimmed text of the current cell, then Copied writes that
 * text to the clipboard and clears it.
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
    /// Interaction logic for SpeedDialHistoryView.xaml
    /// </summary>
    public partial class SpeedDialHistoryView : UserControl, ITranslateView
    {

        /// <summary>
        /// Holds the trimmed text of the current cell. It is set while the grid copies, then read
        /// and reset by Copied.
        /// </summary>
        private string copyValue = string.Empty;

        private Dictionary<string, string> columnsTexts = new Dictionary<string, string>();
        public SpeedDialHistoryView()
        {
            InitializeComponent();
            historyGrid.DataContextChanged += HistoryGrid_DataContextChanged;
        }

        /// <summary>
        /// Runs when the grid's DataContext changes but tests this control's DataContext. The view
        /// model gets this view as its translator only when the control holds a
        /// SpeedDialHistoryViewModel.
        /// </summary>
        private void HistoryGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext is SpeedDialHistoryViewModel viewModel)
            {
                viewModel.TranslateView = this;
            }
        }

        /// <summary>
        /// The grid raises this for each copied cell, and every cell except the current one is
        /// cancelled, so a multi-cell selection still copies one value. A value of " 12 " is stored
        /// as "12", and a null value as an empty string. If the grid or its current cell is null,
        /// Cancel keeps the value the grid gave it.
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

        private void Copied(object sender, RadRoutedEventArgs e)
        {
            // Replaces whatever the grid put on the clipboard with the single stored value. The
            // value is then emptied, so a later copy in which no cell matched puts empty text on
            // the clipboard.
            Clipboard.SetText(copyValue);
            copyValue = string.Empty;
        }
        /// <summary>
        /// Translates the controls under mainGrid, then each column header. A text in columnsTexts
        /// keyed by the column's UniqueName first replaces the current header, and the result is
        /// then passed through GetTranslation.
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
