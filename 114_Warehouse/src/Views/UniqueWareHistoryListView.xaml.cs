/*
 * Code-behind for the unique ware history list. The constructor passes the XAML context menu,
 * grid, column chooser, column list and filter box to the WPFGridCommonControl base, then calls
 * InitializeGrid.
 */
using System.Windows.Controls;
using Warehouse.ViewModels;
using WpfControls;

namespace Warehouse.Views
{
    /// <summary>
    /// Interaction logic for UniqueWareHistoryListView.xaml
    /// </summary>
    public partial class UniqueWareHistoryListView : WPFGridCommonControl
    {
        private UniqueWareHistoryListViewModel viewModel;
        public UniqueWareHistoryListView()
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
        /// Cast from DataContext and cached once non-null; a mismatched context yields null and is
        /// tried again on the next read.
        /// </summary>
        public UniqueWareHistoryListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = this.DataContext as UniqueWareHistoryListViewModel;
                }
                return viewModel;
            }
        }
    }
}
