/*
 * Code-behind for the import log grid. It hands its named XAML controls to the shared grid base
 * class and then calls InitializeGrid.
 */
using GarvoMex.ViewModels;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace GarvoMex.Views
{
    /// <summary>
    /// Interaction logic for ImportLogsView.xaml
    /// </summary>
    public partial class ImportLogsView : WpfControls.WPFGridCommonControl
    {
        private ImportLogsViewModel viewModel = null;

        /// <summary>
        /// Caches the view model on the first successful cast of DataContext. While the cast fails
        /// it returns null, so callers must allow for that.
        /// </summary>
        public ImportLogsViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as ImportLogsViewModel;
                }
                return viewModel;
            }
        }
        public ImportLogsView()
        {
            InitializeComponent();

            // Assigned before InitializeGrid, which sets up the grid using these base properties.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            InitializeGrid();
        }
    }
}
