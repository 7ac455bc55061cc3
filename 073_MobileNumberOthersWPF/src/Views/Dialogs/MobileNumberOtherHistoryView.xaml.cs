/*
 * Code-behind for the history dialog that links itself to its view model for translation and
 * limits grid copying to a single cell. When the grid's DataContext becomes a history view model,
 * the view registers as that model's TranslateView so the model can call TranslateNow later.
 * Copying runs in two steps: the per-cell handler keeps only the current cell's trimmed text, and
 * the copied handler writes that text to the clipboard.
 */
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations;
using Translations.WPF;
using WpfControls.Layout;

namespace MobileNumberOthersWPF.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for MobileNumberOtherHistoryView.xaml
    /// </summary>
    public partial class MobileNumberOtherHistoryView : ITranslateView
    {
        /// <summary>
        /// Holds the text chosen by CopyingCellClipboardContent until Copied puts it on the
        /// clipboard and resets it.
        /// </summary>
        private string copyValue = "";
        private Dictionary<string, string> columnsTexts = new Dictionary<string, string>();

        public MobileNumberOtherHistoryView()
        {
            InitializeComponent();

            this.historyGrid.DataContextChanged += HistoryGrid_DataContextChanged;

            
        }

        private void HistoryGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewmodel = DataContext as MobileNumberOthersWPF.ViewModels.Dialogs.MobileNumberOtherHistoryViewModel;
            if (viewmodel != null)
            {
                viewmodel.TranslateView = this;
            }
        }

        private void CopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            var gridView = sender as RadGridView;
            if (gridView == null || (gridView).CurrentCell == null)
            {
                return;
            }

            // A cell matches only when both its column and its row item equal the current cell's,
            // and every other cell is cancelled, so copying a range yields just the focused cell.
            if ((gridView).CurrentCell.Column == e.Cell.Column && (gridView).CurrentCell.DataContext == e.Cell.Item)
            {
                e.Cancel = false;
                var value = "";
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

        private void Copied(object sender, RadRoutedEventArgs e)
        {
            Clipboard.SetText(copyValue);
            copyValue = "";
        }

        public void TranslateNow()
        {
            mainGrid.Translate();

            foreach (var column in historyGrid.Columns)
            {
                // When the map has a header for the column's UniqueName, that header replaces the
                // current one before translation, so GetTranslation receives the stored text.
                if (columnsTexts.ContainsKey(column.UniqueName))
                {
                    column.Header = columnsTexts[column.UniqueName];
                }
                
                column.Header = Translation.GetTranslation(column.Header);

            }
        }
    }
}
