/*
 * Code-behind for the appointment sync log grid: it wires XAML elements into the shared grid base
 * control and reports the grid's selection to the view model taken from DataContext.
 */
using Leads.Presentation;
using Leads.Services;
using Leads.ViewModels;
using WpfControls.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Collections.Generic;
using WpfControls.Layout;
using LeadSystem.Contracts.DTOs;

namespace Leads.Views
{
    /// <summary>
    /// AppointmentSyncLogView.xaml 的交互逻辑
    /// </summary>
    public partial class AppointmentSyncLogView : WpfControls.WPFGridCommonControl
    {
        public AppointmentSyncLogView()
        {
            InitializeComponent();

            // These are assigned first so they are in place when InitializeGrid runs.
            this.ContextMenus = this.GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = this.containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = this.txtFilter;

            this.InitializeGrid();
        }

        public AppointmentSyncLogViewModel ViewModel
        {
            get
            {
                // Cached after the first successful cast from DataContext; returns null until a
                // matching view model is set.
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as AppointmentSyncLogViewModel;
                }
                return viewModel;
            }
        }

        private AppointmentSyncLogViewModel viewModel;

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (this.ViewModel == null)
            {
                return;
            }
            // Items that are not AppointmentSyncLog are skipped; the view model always gets a new
            // list, which is empty when nothing is selected.
            var selected = new List<AppointmentSyncLog>();
            foreach (var item in this.listGrid.SelectedItems)
            {
                var companyView = item as AppointmentSyncLog;
                if (companyView == null)
                {
                    continue;
                }
                selected.Add(companyView);
            }
            this.ViewModel.SelectedAppointmentSyncLogs = selected;
        }
    }
}
