/*
 * Hands the XAML context menu, grid, column chooser and filter box to the WPFGridCommonControl
 * base, calls InitializeGrid, and offers DataContext typed as a TeleStatisticViewModel.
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
  /// Interaction logic for MobileDataView.xaml
  /// </summary>
  public partial class MobileDataView : WPFGridCommonControl
  {
    private TeleStatisticViewModel viewModel;

    /// <summary>
    /// Casts DataContext on the first read and keeps that result. Reads retry while the cast yields
    /// null, but once a model is cached, a new DataContext is ignored.
    /// </summary>
    public TeleStatisticViewModel ViewModel
    {
      get
      {
        if (viewModel is null)
        {
          viewModel = DataContext as TeleStatisticViewModel;

        }
        return viewModel;
      }
    }

    public MobileDataView()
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
