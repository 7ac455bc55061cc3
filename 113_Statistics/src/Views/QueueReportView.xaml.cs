/*
 * Loads its XAML, passes the generated grid, column chooser and filter box to the
 * WPFGridCommonControl base, then runs InitializeGrid.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;

namespace Statistics.Views
{
  /// <summary>
  /// Interaction logic for QueueReportView.xaml
  /// </summary>
  public partial class QueueReportView : WPFGridCommonControl
  {
    public QueueReportView()
    {
      this.InitializeComponent();
      this.GridView = this.listGrid;
      this.ColumnChooser = this.containerColumnChooser;
      this.TxtFilter = this.txtFilter;

      this.InitializeGrid();
    }

    /// <summary>
    /// Always returns true, overriding the base's column-visibility check.
    /// </summary>
    public override bool AnyVisibleColumns()
    {
      return true;
    }
  }
}
