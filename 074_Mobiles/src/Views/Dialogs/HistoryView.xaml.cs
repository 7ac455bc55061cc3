/*
 * Code-behind for a history grid that limits clipboard copying to the focused cell and translates
 * the grid and check boxes when they load. The copying handler stores the current cell's trimmed
 * text in copyValue, and the copied handler then writes it to the clipboard and resets it.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Mobiles.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for HistoryView.xaml
    /// </summary>
    public partial class HistoryView : UserControl
    {
        private string copyValue = "";
        public HistoryView()
        {
            InitializeComponent();
        }


        private void CopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            if (sender is RadGridView grid)
            {
                if (grid.CurrentCell != null)
                {
                    // Every cell other than the current one is cancelled, so copying a multi-cell
                    // selection yields only the focused cell; a value of "  42 " is stored as
                    // "42", and a null value as an empty string.
                    if (grid.CurrentCell.Column == e.Cell.Column &&
                            grid.CurrentCell.DataContext == e.Cell.Item)
                    {
                        e.Cancel = false;
                        string copyValueTmp = "";
                        if (e.Value != null)
                        {
                            copyValueTmp = e.Value.ToString().Trim();
                        }
                        copyValue = copyValueTmp;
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
            // Replaces what the grid put on the clipboard with the single captured value, then
            // clears it for the next copy.
            Clipboard.SetText(copyValue);
            copyValue = "";
        }
        private void historyGrid_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is RadGridView grid)
            {
                Translations.WPF.WPFFormTranslations.TranslateControl(grid);
            }
        }

        private void CheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox chkBox)
                Translations.WPF.WPFFormTranslations.TranslateControl(chkBox);
        }
    }
}
