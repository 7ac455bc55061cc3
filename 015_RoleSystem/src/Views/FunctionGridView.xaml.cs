/*
 * Copies one grid cell's trimmed text to the clipboard. The copying handler runs first and keeps
 * the focused cell's value in a shared field. The Copied handler then writes that stored value to
 * the clipboard, so it depends on the first handler having already run.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace RoleSystem.Views
{
    public partial class FunctionListView : UserControl
    {
        // We save the value we need to copy to the clipboard in a field,
        // then we can copy it when the Copied event occurs
        string copyValue = "";

        public FunctionListView()
        {
            InitializeComponent();
        }

        private void RadGridView_CopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            RadGridView rdg = sender as RadGridView;

            if (rdg != null && rdg.CurrentCell != null)
            {
                // Any cell other than the focused one is cancelled, so only the current cell's
                // value reaches copyValue.
                if (rdg.CurrentCell.Column == e.Cell.Column && rdg.CurrentCell.DataContext == e.Cell.Item)
                {
                    e.Cancel = false;
                    string value = "";
                    if (e.Value != null)
                    {
                        // A null value is stored as an empty string, and other values lose their
                        // surrounding whitespace.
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
        private void RadGridView_Copied(object sender, RadRoutedEventArgs e)
        {
            Clipboard.SetText(copyValue);
        }

    }
}
