/*
 * Lead sync log grid view built on the shared grid control base. It hands its named grid parts to
 * the base, initializes the grid, and passes each selection change to the view model as a list of
 * sync log entries.
 */
using Leads.Presentation;
using Leads.ViewModels;
using System.Collections.Generic;
using Telerik.Windows.Controls.GridView;
using WpfControls;

namespace Leads.Views
{
    /// <summary>
    /// Interaction logic for LeadSyncLogView.xaml
    /// </summary>
    public partial class LeadSyncLogView : WPFGridCommonControl
    {
        private LeadSyncLogViewModel viewModel;

        public LeadSyncLogView()
        {
            InitializeComponent();

            base.ContextMenus = GridContextMenu;
            base.GridView = listGrid;
            base.ColumnChooser = containerColumnChooser;
            base.ColumnListView = columnList;
            base.TxtFilter = txtFilter;

            InitializeGrid();
        }

        public LeadSyncLogViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    // The cast is retried on each access until the DataContext is a
                    // LeadSyncLogViewModel, and that instance is then kept.
                    viewModel = DataContext as LeadSyncLogViewModel;
                }
                return viewModel;
            }
        }

        override public void Grid_SelectedCellsChanged(object sender, Telerik.Windows.Controls.GridView.GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            // Rows that are not LeadSyncLog entries are skipped, and a new list replaces the
            // previous selection on every change.
            List<LeadSyncLog> syncLogs = new List<LeadSyncLog>();
            foreach (var item in listGrid.SelectedItems)
            {
                if (!(item is LeadSyncLog syncLog))
                {
                    continue;
                }

                syncLogs.Add(syncLog);
            }

            ViewModel.SelectedLeadSyncLogs = syncLogs;
        }
    }
}
