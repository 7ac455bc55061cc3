/*
 * Grid view listing mobile schedules on top of the shared WPFGridCommonControl. The constructor
 * hands its named grid parts to the base class, the selection handler pushes the selected
 * schedules into the view model, a load hook moves one column, and the delete handler turns grid
 * deletions into state changes.
 */
using WpfControls;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls;
using MobileCIDPlanner.ViewModels;
using System.Linq;
using WpfControls.Layout;
using Mobiles.Contracts.DTOs;

namespace MobileCIDPlanner.Views
{
    /// <summary>
    /// Interaction logic for MobileScheduleListView.xaml
    /// </summary>
    public partial class MobileScheduleListView : WPFGridCommonControl
    {
        private MobileScheduleListViewModel viewModel;

        public MobileScheduleListView()
        {
            InitializeComponent();
            // All these parts are assigned before InitializeGrid runs.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            InitializeGrid();
        }

        public MobileScheduleListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = this.DataContext as MobileScheduleListViewModel;
                }
                return viewModel;
            }
        }
        
        public override void Grid_SelectedCellsChanged(object sender, Telerik.Windows.Controls.GridView.GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }
            // A new list is built each time, so the view model gets a fresh collection; rows that
            // are not MobileSchedule are skipped and an empty selection gives an empty list.
            var selected = new List<MobileCIDPlanner.Presentations.MobileSchedule>();
            foreach (var row in GridView.SelectedItems)
            {
                var t = row as MobileCIDPlanner.Presentations.MobileSchedule;
                if (t == null)
                {
                    continue;
                }
                selected.Add(t);
            }
            ViewModel.SelectedMobileSchedules = selected;
        }

        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            base.Grid_Loaded(sender, e);

            var startTimeFormattedColumn = GridView.Columns["StartTimeFormatted"];

            // Check if the column exists and its order needs to be updated
            if (startTimeFormattedColumn != null && startTimeFormattedColumn.DisplayIndex == 1)
            {
                // Moves StartTimeFormatted only while it sits at display index 1, for example from
                // 1 to 4; once it is at 4, this check no longer matches on a later load.
                GridView.ReorderColumns(startTimeFormattedColumn.DisplayIndex, 4);
            }
        }

        /// <summary>
        /// Instead of deleting the item out of the database we mark it as deleted object
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Cast throws if an item is not a MobileSchedule. Items with Id 0 are removed from
            // MobileSchedules outright; all others stay in the list marked Deleted.
            e.Items.Cast<MobileCIDPlanner.Presentations.MobileSchedule>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                if (m.Id == 0 ) {
                    ViewModel.MobileSchedules.Remove(m);
                }
            });
            // Cancelling stops the grid's own removal, so rows with a nonzero Id remain in the
            // collection with their Deleted state.
            e.Cancel = true;
        }
    }
}
