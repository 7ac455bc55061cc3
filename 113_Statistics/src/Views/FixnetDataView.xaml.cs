/*
 * Wires the XAML context menu, grid, column chooser and filter box into the WPFGridCommonControl
 * base before InitializeGrid runs, and exposes DataContext as a TeleStatisticViewModel.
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
  /// Interaction logic for FixnetDataView.xaml
  /// </summary>
  public partial class FixnetDataView : WPFGridCommonControl
  {
    private TeleStatisticViewModel viewModel;

    /// <summary>
    /// Lazily casts DataContext and caches the result; it stays null until DataContext is a
    /// TeleStatisticViewModel, and later DataContext changes are not picked up.
    /// </summary>
    public TeleStatisticViewModel ViewModel
    {
      get
      {
        if(viewModel is null)
        {
          viewModel = DataContext as TeleStatisticViewModel;

        }
        return viewModel;
      }
    }

    public FixnetDataView()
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
