/*
 * Code-behind for a grid of progress items. Auto-generation swaps the StateIcon column for an
 * image column that sorts and filters by State. Once data loads, that column is moved to the front
 * and frozen. Copying is limited to the current cell. The constructor also sets a custom
 * localization manager.
 */
namespace Mobiles.Views.Dialogs {

  using Mobiles.Dialogs.Enums;
  using Mobiles.Localization;
  
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Media;
  using Telerik.Windows.Controls;
  using Telerik.Windows.Controls.GridView;

  /// <summary>
  /// Interaction logic for MobilesUpdatedView.xaml
  /// </summary>
  public partial class MobilesUpdatedView : UserControl {

    public MobilesUpdatedView() {

      this.InitializeComponent();

      this.progressItemsGrid.AutoGeneratingColumn += this.ProgressItemsGrid_AutoGeneratingColumn;
      this.progressItemsGrid.DataLoaded += this.ProgressItemsGrid_DataLoaded;
      this.progressItemsGrid.CopyingCellClipboardContent += this.CopyingCellClipboardContent;


      // This assigns Telerik's static manager, so it affects every Telerik control localized
      // afterwards, not only this view.
      LocalizationManager.Manager = new CustomLocalizationManager();

    }

    private void ProgressItemsGrid_AutoGeneratingColumn(object? sender, GridViewAutoGeneratingColumnEventArgs e) {

      // The cast assumes the property info carries a PropertyDescriptor; any other descriptor type
      // would throw here.
      var descriptor = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
      if (descriptor.DisplayName == "StateIcon") {

        // The icon shows unscaled in a fixed 26-wide column. Sorting and filtering use State,
        // typed as ProgressState, because images cannot be compared.
        var gwic = new GridViewImageColumn {
          DataMemberBinding = new Binding("StateIcon"),
          ImageStretch = Stretch.None,
          Header = "",
          IsReorderable = false,
          Width = 26.00,
          IsResizable = false,
          SortMemberPath= "State",
          FilterMemberPath = "State",
          FilterMemberType = typeof(ProgressState)
        };

        e.Column = gwic;

      }

    }

    private void ProgressItemsGrid_DataLoaded(object? sender, System.EventArgs e) {

      // Returns null when the items have no StateIcon property, and the layout is then left
      // untouched.
      var stateColumn = this.progressItemsGrid.Columns["StateIcon"];
      
      if(stateColumn != null) {
        // Moves the icon column to index 0 and freezes it so it stays visible during horizontal
        // scrolling.
        this.progressItemsGrid.ReorderColumns(stateColumn.DisplayIndex, 0);
        this.progressItemsGrid.LeftFrozenColumnCount = 1;
        this.progressItemsGrid.FrozenColumnsSplitterVisibility = Visibility.Hidden;
      }

    }

    private void CopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e) {

      var senderGrid = sender as RadGridView;

      if (senderGrid != null && senderGrid.CurrentCell != null) {

        // Only the cell matching both the current cell's column and its item is copied. Every
        // other cell in a multi-cell copy is cancelled.
        if (senderGrid.CurrentCell.Column == e.Cell.Column && senderGrid.CurrentCell.DataContext == e.Cell.Item) {

          e.Cancel = false;

        } else {
          
          e.Cancel = true;
        
        }

      }

    }
  }
}
