/*
 * Code-behind for the summed purchase statistics list. The constructor hands the named XAML parts
 * (context menu, grid, column chooser, column list and filter box) to the WPFGridCommonControl
 * base, then calls InitializeGrid after they are all set.
 */
using System.Windows.Controls;
using Warehouse.ViewModels;
using WpfControls;

namespace Warehouse.Views
{
    /// <summary>
    /// Interaction logic for SummedPurchaseStatisticListView.xaml
    /// </summary>
    public partial class SummedPurchaseStatisticListView : WPFGridCommonControl
    {
        private SummedPurchaseStatisticListViewModel viewModel;
        public SummedPurchaseStatisticListView()
        {
            InitializeComponent();
            this.ContextMenus = GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = txtFilter;
            InitializeGrid();
        }
        /// <summary>
        /// Read from DataContext and cached once the cast succeeds; a failed cast is retried on the
        /// next access, but a later DataContext change is not seen.
        /// </summary>
        public SummedPurchaseStatisticListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = this.DataContext as SummedPurchaseStatisticListViewModel;
                }
                return viewModel;
            }
        }
    }
}
