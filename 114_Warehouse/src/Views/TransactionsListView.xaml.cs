/*
 * Code-behind for the transactions list. The constructor hands the XAML context menu, grid, column
 * chooser, column list and filter box to the WPFGridCommonControl base. It then adds a row-details
 * toggle column and calls InitializeGrid last.
 */
using System.Windows.Controls;
using Warehouse.ViewModels;
using WpfControls;

namespace Warehouse.Views
{
    /// <summary>
    /// Interaction logic for TransactionsListView.xaml
    /// </summary>
    public partial class TransactionsListView : WPFGridCommonControl
    {
        private TransactionsListViewModel viewModel;

        public TransactionsListView()
        { 
            InitializeComponent();
            this.ContextMenus = GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = txtFilter;
            // The toggle column is added before InitializeGrid, so it is already present when the
            // grid is initialised.
            this.GridView.Columns.Add(new Telerik.Windows.Controls.GridViewToggleRowDetailsColumn { UniqueName = "ToggleRowDetails" });
            InitializeGrid();
        }

        /// <summary>
        /// Cached after the first successful cast from DataContext, so a later DataContext change
        /// is not reflected.
        /// </summary>
        public TransactionsListViewModel ViewModel 
        { 
            get 
            { 
                if (viewModel == null)
                { 
                    viewModel = this.DataContext as TransactionsListViewModel;
                }
                return viewModel;
            }
        }

        
    }
}
