/*
 * Code-behind for a ranges grid. A copy keeps only the current cell and stores its trimmed text.
 * When the grid's Copied event fires, that text alone is put on the clipboard. The grid and its
 * generated column headers are translated.
 */
namespace Mobiles.Views.Dialogs {
  using System.Windows;
  using System.Windows.Controls;
  using Telerik.Windows.Controls;

  using Telerik.Windows.Controls.GridView;
  using Translations.WPF;
  using Translations;

  /// <summary>
  /// Interaction logic for NumberSearchDialogView.xaml
  /// </summary>
  public partial class NumberSearchDialogView : UserControl {

    /// <summary>
    /// Carries the current cell's text from the clipboard-content event to the Copied event; it is
    /// cleared after use.
    /// </summary>
    private string copyValue;

    public NumberSearchDialogView() {
      this.InitializeComponent();
    }

    private void CopyingCellClipboardContent(object? sender, GridViewCellClipboardEventArgs e) {

      var senderGrid = sender as RadGridView;

      if (senderGrid != null && senderGrid.CurrentCell != null) {

        if (senderGrid.CurrentCell.Column == e.Cell.Column && senderGrid.CurrentCell.DataContext == e.Cell.Item) {
          e.Cancel = false;

          var valueString = "";
          if (e.Value != null) {
            // Trimming means " 0123 " is copied as "0123"; a null value becomes an empty string.
            valueString = e.Value.ToString().Trim();
          }

          this.copyValue = valueString;

        } else {
          e.Cancel = true;
        }
      }
    }

    private void rangesGrid_Copied(object? sender, Telerik.Windows.RadRoutedEventArgs e) {

      if (this.copyValue != null) {
        // Replaces whatever the grid placed on the clipboard with the single stored value.
        Clipboard.SetText(this.copyValue);
        this.copyValue = null!;
      }

    }

    private void rangesGrid_Loaded(object sender, RoutedEventArgs e) {

      if (sender is not RadGridView senderGrid) return;
      senderGrid.TranslateControl();

    }

    private void rangesGrid_AutoGeneratingColumn(object? sender, GridViewAutoGeneratingColumnEventArgs e) {

      // A null header stays null; any other header is replaced by its translation.
      e.Column.Header = e.Column.Header?.ToString()!.GetTranslation();

    }
  }
}
