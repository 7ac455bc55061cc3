/*
 * Code-behind for the history dialog's grid. The constructor passes the XAML-named grid, context
 * menu, column chooser, column list and filter box to the base grid control before InitializeGrid
 * runs. When the grid loads, the object-state column is moved to the front and frozen, the column
 * chooser is sorted by header, and any pending layout is applied once before the view model is
 * told that the view has loaded.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;

namespace PhoneActionAutomations.Views.Dialogs
{
    public partial class PhoneAutomationHistoryView : WPFGridCommonControl
    {
        public PhoneAutomationHistoryView()
        {
            InitializeComponent();

            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            InitializeGrid();
        }

        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            var colObjectState = GridView.Columns["ObjectStateImage"];
            if (colObjectState != null)
            {
                GridView.ReorderColumns(colObjectState.DisplayIndex, 0);
                // Keeps an existing frozen count if it is nonzero; otherwise it freezes one
                // column, the state column that was just moved to position 0.
                GridView.LeftFrozenColumnCount = GridView.LeftFrozenColumnCount == 0 ? 1 : GridView.LeftFrozenColumnCount;
                GridView.FrozenColumnsSplitterVisibility = Visibility.Hidden;
            }

            if (ColumnListView != null)
            {
                ColumnListView.Items.SortDescriptions.Add(new SortDescription("Header", ListSortDirection.Ascending));
            }

            if (Layout != null)
            {
                SetLayout(Layout);
                // Cleared after it is applied, so a later Loaded event does not apply the same
                // layout again.
                Layout = null;
            }

            this.BaseViewModel?.ViewLoaded();
        }
    }
}
