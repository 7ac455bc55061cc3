using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace WPFDialogs.Views
{
    /// <summary>
    /// Interaction logic for ErrorsDialogView.xaml
    /// </summary>
    public partial class ErrorsDialogView : UserControl
    {
        /// <summary>
        /// Holds the text of the one cell allowed through CopyingCellClipboardContent until Copied
        /// puts it on the clipboard; an empty string means nothing was captured.
        /// </summary>
        string copyValue = "";

        public ErrorsDialogView()
        {
            InitializeComponent();
        }

        private void errorsGrid_CopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            RadGridView grid = sender as RadGridView;
            if (grid != null && grid.CurrentCell != null)
            {
                // Only the focused cell passes, so a multi-cell selection still copies the current
                // cell's text alone.
                if (grid.CurrentCell.Column == e.Cell.Column && grid.CurrentCell.DataContext == e.Cell.Item)
                {
                    e.Cancel = false;  // you can copy the the cell

                    string curValue = "";
                    // take the text value of the cell.
                    if (e.Value != null)
                    {
                        curValue = e.Value.ToString().Trim();
                    }

                    copyValue = curValue;
                }
                else
                {
                    // Every other cell in the selection is left out of the copied content.
                    e.Cancel = true; // cancel the copy for cells not from the current row           
                }
            }
        }

        /// <summary>
        /// Runs after the grid has finished its own copy, so this text replaces what the grid put
        /// on the clipboard.
        /// </summary>
        private void errorsGrid_Copied(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // put the value to the clipboard here, in the copied event
           Clipboard.SetText(copyValue);
            // reset the value for the next copy/paste.
            copyValue = "";
        }
    }
}
