/*
 * Loads its XAML, hands the generated grid, column chooser and filter box to the
 * WPFGridCommonControl base, then calls InitializeGrid; no context menu is assigned.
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
  /// Interaction logic for CDRReportView.xaml
  /// </summary>
  public partial class CDRReportView : WPFGridCommonControl
  {
    public CDRReportView()
    {
      this.InitializeComponent();
      this.GridView = this.listGrid;
      this.ColumnChooser = this.containerColumnChooser;
      this.TxtFilter = this.txtFilter;

      this.InitializeGrid();
    }

    /// <summary>
    /// Always reports visible columns, ignoring the grid's actual column state.
    /// </summary>
    public override bool AnyVisibleColumns()
    {
      return true;
    }
  }
}
