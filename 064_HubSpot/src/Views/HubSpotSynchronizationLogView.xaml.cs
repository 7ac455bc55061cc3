/*
 * Code-behind for the synchronization log grid. It hands its named grid, column chooser and filter
 * box to the WPFGridCommonControl base, reports the grid's selected rows to the view model, and
 * reacts to the view model's ExpandGroups changes. When the grid loads, it sorts the column
 * chooser list, applies any pending layout once, shows the column chooser if no column is visible,
 * and then tells the view model the view is loaded.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using HubSpot.ViewModels;
using HubSpot.Presentations;
using WpfControls;

namespace HubSpot.Views
{
    public partial class HubSpotSynchronizationLogView : WPFGridCommonControl
    {
        /// <summary>
        /// Cached copy of DataContext as the view model, filled on the first successful access
        /// through ViewModel.
        /// </summary>
        private HubSpotSynchronizationLogViewModel viewModel;
        
        public HubSpotSynchronizationLogView()
        {
            InitializeComponent();
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            TxtFilter = txtFilter;
            InitializeGrid();
        }
        
        public HubSpotSynchronizationLogViewModel ViewModel
        {
            get
            {
                // While DataContext is not yet a HubSpotSynchronizationLogViewModel, the cast
                // gives null and is retried on each access. Once set, the cached instance is kept
                // even if DataContext later changes.
                if (viewModel == null)
                {
                    viewModel = DataContext as HubSpotSynchronizationLogViewModel;
                }
                
                return viewModel;
            }
        }

        /// <summary>
        /// Set selected cells when grid changes
        /// </summary>
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;

            // Rows that are not SynchronizationLog items are skipped. A new list is built each
            // time, so the view model's reference check always raises a notification.
            var list = new List<SynchronizationLog>();
            foreach (var item in listGrid.SelectedItems)
            {
                var row = item as SynchronizationLog;
                if (row == null)
                    continue;

                list.Add(row);
            }
            viewModel.SelectedSynchronizationLogs = list;
        }

        /// <summary>
        /// This happens when the view model expands all the groups
        /// </summary>
        public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof is resolved at compile time, so this check works even while ViewModel is
            // still null.
            if (e.PropertyName == nameof(ViewModel.ExpandGroups))
            {
                if (ViewModel == null)
                    return;

                SetExpanded(viewModel.ExpandGroups);
            }
        }
        
        #region Standard Layout Functionality
        
        /// <summary>
        /// Finish when data are loaded here
        /// </summary>
        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            base.Grid_Loaded(sender, e);
            columnList.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Header",
                System.ComponentModel.ListSortDirection.Ascending));

            if (Layout != null)
            {
                SetLayout(Layout);
                // Cleared after use so the stored layout is applied only on the first load.
                Layout = null;
            }
            if (!AnyVisibleColumns())
                ColumnChooser.Visibility = Visibility.Visible;

            ViewModel.ViewLoaded();
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Cancelling every delete keeps rows from being removed through the grid.
            e.Cancel = true;
        }

        #endregion
    }
}
