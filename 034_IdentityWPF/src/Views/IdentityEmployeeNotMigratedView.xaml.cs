/*
 * Code-behind for a grid of employees not migrated, which only hands its XAML parts to the shared
 * grid base class and sets up the grid.
 */
using IdentityWPF.ViewModels;
using System.Windows;

namespace IdentityWPF.Views
{
    /// <summary>
    /// Interaction logic for IdentityEmployeeNotMigratedView.xaml
    /// </summary>
    public partial class IdentityEmployeeNotMigratedView : WpfControls.WPFGridCommonControl
    {
        public IdentityEmployeeNotMigratedView()
        {
            InitializeComponent();

            // These must be assigned before InitializeGrid.
            this.ContextMenus = GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = txtFilter;

            InitializeGrid();
        }
    }
}
