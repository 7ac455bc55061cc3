/*
 * Code-behind for the sales data grid. It passes its named XAML controls, including the outer main
 * grid, to the shared grid base class and then initializes the grid.
 */
using GarvoMex.ViewModels;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace GarvoMex.Views
{
    /// <summary>
    /// Interaction logic for SalesDataView.xaml
    /// </summary>
    public partial class SalesDataView : WpfControls.WPFGridCommonControl
    {
        private SalesDataViewModel viewModel = null;

        /// <summary>
        /// Caches the DataContext once it casts to SalesDataViewModel. Before that it returns null
        /// on each call.
        /// </summary>
        public SalesDataViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as SalesDataViewModel;
                }
                return viewModel;
            }
        }

        public SalesDataView()
        {
            InitializeComponent();

            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            // Unlike the other grid views shown, this one also sets MainGrid. It is assigned
            // before InitializeGrid so the grid setup sees it.
            MainGrid = mainGrid;

            InitializeGrid();
        }
    }
}
