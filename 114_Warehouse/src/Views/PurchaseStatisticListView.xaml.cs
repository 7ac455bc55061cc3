/*
 * Code-behind for the purchase statistics list. After InitializeComponent it passes the XAML grid,
 * context menu, column chooser, column list and filter box to the WPFGridCommonControl base and
 * then calls InitializeGrid. The typed ViewModel property casts DataContext lazily.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Warehouse.ViewModels;
using WpfControls;

namespace Warehouse.Views
{
    /// <summary>
    /// Interaction logic for PurchaseStatisticListView.xaml
    /// </summary>
    public partial class PurchaseStatisticListView : WPFGridCommonControl
    {
        private PurchaseStatisticListViewModel viewModel;

        public PurchaseStatisticListView()
        {
            InitializeComponent();

            base.ContextMenus = GridContextMenu;
            base.GridView = listGrid;
            base.ColumnChooser = containerColumnChooser;
            base.ColumnListView = columnList;
            base.TxtFilter = txtFilter;

            InitializeGrid();
        }

        public PurchaseStatisticListViewModel ViewModel
        {
            get
            {
                // The first successful cast is cached. While DataContext is some other type, null
                // is returned and the cast is tried again on the next read.
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as PurchaseStatisticListViewModel;
                }

                return this.viewModel;
            }
        }
    }
}
