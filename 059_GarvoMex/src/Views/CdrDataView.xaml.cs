/*
 * Code-behind for the CDR grid view. It passes its named XAML controls to the shared grid base
 * class and then lets that class set up the grid.
 */
using GarvoMex.ViewModels;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace GarvoMex.Views
{
    public partial class CdrDataView : WpfControls.WPFGridCommonControl
    {
        private CdrDataViewModel viewModel = null;

        /// <summary>
        /// Caches the first DataContext that casts to CdrDataViewModel. Until then it returns null
        /// and retries on each call. A later DataContext change is not picked up.
        /// </summary>
        public CdrDataViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as CdrDataViewModel;
                }
                return viewModel;
            }
        }

        public CdrDataView()
        {
            InitializeComponent();

            // These controls must be assigned before InitializeGrid, which runs on the base
            // class's properties.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            InitializeGrid();
        }
    }
}
