/*
 * Loads its XAML, then passes the generated context menu, grid, column chooser and filter box to
 * the WPFGridCommonControl base before asking the base to set up the grid with InitializeGrid.
 */
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using WpfControls;

using Statistics.ViewModels;

namespace Statistics.Views
{
  /// <summary>
  /// Interaction logic for BroadbandDataView.xaml
  /// </summary>
  public partial class BroadbandDataView : WPFGridCommonControl
  {
    public BroadbandDataView()
    {
      this.InitializeComponent();
      this.ContextMenus = this.GridContextMenu;
      this.GridView = this.listGrid;
      this.ColumnChooser = this.containerColumnChooser;
      this.TxtFilter = this.txtFilter;

      this.InitializeGrid();
    }
  }
}
