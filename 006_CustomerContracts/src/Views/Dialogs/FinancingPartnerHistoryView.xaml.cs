/*
 * Code-behind for a history grid view that lets a Telerik grid copy only its current cell and
 * translates its own texts on demand. When the grid's data context changes, the view registers
 * itself with the view model as the translation target. Copying runs in two steps: a per-cell
 * handler captures the text, and Copied writes it out.
 */
using CustomerContracts.ViewModels.Dialogs;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Translations.WPF;
using WpfControls.Layout;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace CustomerContracts.Views.Dialogs
{
    public partial class FinancingPartnerHistoryView : UserControl, ITranslateView
    {
        /// <summary>
        /// Text captured from the current cell. It is held until Copied writes it to the clipboard
        /// and resets it to empty.
        /// </summary>
        String copyValue = "";
        /// <summary>
        /// Optional base header texts keyed by column UniqueName. A matching entry replaces the
        /// header before it is translated.
        /// </summary>
        Dictionary<string, string> columnsTexts = new Dictionary<String, String>();

        public FinancingPartnerHistoryView()
        {
            InitializeComponent();
            historyGrid.DataContextChanged += HistoryGrid_DataContextChanged;
        }

        /// <summary>
        /// Checks the view's own DataContext, not the grid's, so nothing happens until the view is
        /// bound to a FinancingPartnerHistoryViewModel.
        /// </summary>
        private void HistoryGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext is FinancingPartnerHistoryViewModel viewModel)
            {
                viewModel.TranslateView = this;
            }
        }

        private void CopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            RadGridView radGridView = sender as RadGridView;
            if (radGridView != null &&
                radGridView.CurrentCell != null)
            {
                // Only the cell that is both in the current column and on the current row item is
                // copied. Every other cell in the selection is cancelled, so a multi-cell copy
                // yields one value. A null value becomes an empty string, and other values are
                // trimmed.
                if (radGridView.CurrentCell.Column == e.Cell.Column &&
                    radGridView.CurrentCell.DataContext == e.Cell.Item)
                {
                    e.Cancel = false;
                    String value = "";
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

        private void Copied(object sender, RadRoutedEventArgs e)
        {
            Clipboard.SetText(copyValue);
            copyValue = "";
        }

        public void TranslateNow()
        {
            WPFFormTranslations.Translate(mainGrid);

            // columns header
            foreach (Telerik.Windows.Controls.GridViewColumn column in historyGrid.Columns)
            {
                // Restoring the stored text first makes repeated calls translate from the base
                // text rather than from an already translated header. Columns without an entry are
                // translated from their current header.
                if (columnsTexts.ContainsKey(column.UniqueName))
                {
                    column.Header = columnsTexts[column.UniqueName];
                }

                column.Header = Translations.Translation.GetTranslation(column.Header);
            }
        }
    }
}
