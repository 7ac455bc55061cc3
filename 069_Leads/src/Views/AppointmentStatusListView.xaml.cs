/*
 * Code-behind for an appointment-status grid. It wires XAML elements into the shared grid base
 * control, copies the grid's selection into the view model found in DataContext, and turns grid
 * deletes into state changes.
 */
using Leads.Presentation;
using Leads.Services;
using Leads.ViewModels;
using WpfControls.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Collections.Generic;
using System.Linq;
using WpfControls.Layout;
using LeadSystem.Contracts.DTOs;

namespace Leads.Views
{
    /// <summary>
    /// AppointmentStatusListView.xaml 的交互逻辑
    /// </summary>
    public partial class AppointmentStatusListView : WpfControls.WPFGridCommonControl
    {
        public AppointmentStatusListView()
        {
            InitializeComponent();

            this.ContextMenus = this.GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = this.containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = this.txtFilter;

            this.InitializeGrid();
        }

        public AppointmentStatusListViewModel ViewModel
        {
            get
            {
                // The cast is retried on each access while the result is null; once DataContext
                // holds the matching view model it is cached, so later DataContext changes are not
                // picked up.
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as AppointmentStatusListViewModel;
                }
                return viewModel;
            }
        }

        private AppointmentStatusListViewModel viewModel;
        
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (this.ViewModel == null)
            {
                return;
            }
            // The list is rebuilt from scratch on each change, skipping items of other types, then
            // assigned to the view model as a whole.
            var selected = new List<AppointmentStatus>();
            foreach(var item in this.listGrid.SelectedItems)
            {
                var companyView = item as AppointmentStatus;
                if (companyView == null)
                {
                    continue;
                }
                selected.Add(companyView);
            }
            this.ViewModel.SelectedAppointmentStatuses = selected;
        }
      
        
        #region ObjectState in Grid 
        /// <summary>
        /// Rows are marked Deleted rather than removed. An Id of 0 means the row was never saved,
        /// so it is dropped from the collection outright, while saved rows stay visible with their
        /// new state.
        /// </summary>
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            var selectedItems = e.Items.Cast<AppointmentStatus>().ToList();
            selectedItems.ForEach(m =>
            {
                m.ObjectState = WpfControls.Layout.ObjectState.Deleted;
                if (m.Id == 0)
                {
                    this.ViewModel.AppointmentStatuses.Remove(m);
                }
                m.NotifyPropertyChanged(nameof(AppointmentStatus.ObjectState));
            });
            // Cancelling stops the grid from removing the rows itself, so the collection changes
            // above are the only ones made.
            e.Cancel = true;
        }
        #endregion
    }
}
