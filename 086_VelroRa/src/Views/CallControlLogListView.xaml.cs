/*
 * Code-behind for the call control log grid. The constructor hands the XAML-named grid, context
 * menu, column chooser, column list and filter box to the base grid control before InitializeGrid
 * runs. Every cell-selection change is copied into the view model as a list of CallControlLog
 * rows.
 */
using VelroRa.ViewModels;
using VelroRa.Presentations;
using System.Collections.Generic;
using WpfControls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace VelroRa.Views
{
    public partial class CallControlLogListView : WPFGridCommonControl
    {
        private CallControlLogListViewModel viewModel;

        public CallControlLogListView()
        {
            InitializeComponent();

            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            InitializeGrid();
        }

        public CallControlLogListViewModel ViewModel
        {
            get
            {
                // The DataContext cast is cached only once it succeeds. While it yields null it is
                // retried on each access, and a later DataContext change is not picked up.
                if (viewModel == null)
                {
                    viewModel = DataContext as CallControlLogListViewModel;
                }
                return viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            // A new list is built on each change and replaces the view model's property. Rows of
            // other types are skipped, and an empty selection gives an empty list.
            List<CallControlLog> selectedList = new List<CallControlLog>();

            foreach (var item in listGrid.SelectedItems)
            {
                if (!(item is CallControlLog))
                {
                    continue;
                }

                selectedList.Add((CallControlLog)item);
            }

            ViewModel.SelectedCallControlLogs = selectedList;
        }
    }
}
