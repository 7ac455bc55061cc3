/*
 * Loads its XAML, gives the generated grid, column chooser and filter box to the
 * WPFGridCommonControl base, then calls InitializeGrid; no context menu is set.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;

namespace Statistics.Views
{
  /// <summary>
  /// Interaction logic for QueueCallbackListView.xaml
  /// </summary>
  public partial class QueueCallbackListView : WPFGridCommonControl
  {
    public QueueCallbackListView()
    {
      this.InitializeComponent();
      this.GridView = this.listGrid;
      this.ColumnChooser = this.containerColumnChooser;
      this.TxtFilter = this.txtFilter;

      this.InitializeGrid();
    }

    /// <summary>
    /// Replaces the base export file name with the translation of "Queue Calls", looked up again on
    /// each read.
    /// </summary>
    protected override string DefaultExportFileName => Translations.Translation.GetTranslation("Queue Calls");

  }
}
