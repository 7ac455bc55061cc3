/*
 * Code-behind for the sales statistics list. It wires the generated grid, context menu, column
 * chooser, column list and filter box into the WPFGridCommonControl base before InitializeGrid,
 * and exposes the DataContext as a typed view model.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Warehouse.ViewModels;
using WpfControls;

namespace Warehouse.Views
{
    /// <summary>
    /// Interaction logic for SaleStatisticListView.xaml
    /// </summary>
    public partial class SaleStatisticListView : WPFGridCommonControl
    {
        private SaleStatisticListViewModel viewModel;

        public SaleStatisticListView()
        {
            InitializeComponent();

            base.ContextMenus = GridContextMenu;
            base.GridView = listGrid;
            base.ColumnChooser = containerColumnChooser;
            base.ColumnListView = columnList;
            base.TxtFilter = txtFilter;

            InitializeGrid();
        }

        public SaleStatisticListViewModel ViewModel
        {
            get
            {
                if (this.viewModel == null)
                {
                    // Cached after the first non-null cast, so a DataContext replaced later is not
                    // seen. Reads before a matching DataContext is set yield null.
                    this.viewModel = this.DataContext as SaleStatisticListViewModel;
                }

                return this.viewModel;
            }
        }
    }
}
