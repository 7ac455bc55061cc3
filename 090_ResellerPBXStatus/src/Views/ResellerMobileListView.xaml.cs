namespace ResellerPBXStatus.Views
{
    #region using

    using ResellerPBXStatus.Presentations;
    using ResellerPBXStatus.ViewModels;

    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Data;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    using WpfControls;
    using WpfControls.Controls;

    #endregion

    /// <summary>
    /// Interaction logic for ResellerMobileListView.xaml
    /// </summary>
    public partial class ResellerMobileListView : WPFGridCommonControl
    {
        private ResellerMobileListViewModel viewModel;

        /// <summary>
        /// The view model is cached after the first successful cast of DataContext. Later
        /// DataContext changes are not picked up.
        /// </summary>
        public ResellerMobileListViewModel ViewModel
        {
            get
            {
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as ResellerMobileListViewModel;
                }

                return this.viewModel;
            }
        }

        public ResellerMobileListView()
        {
            this.InitializeComponent();
            this.ContextMenus = this.GridContextMenu;
            this.GridView = this.listGrid;
            this.ColumnChooser = this.containerColumnChooser;
            this.ColumnListView = this.columnList;
            this.TxtFilter = this.txtFilter;
            this.InitializeGrid();
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (this.ViewModel == null)
            {
                return;
            }

            // Get selected rows in current datatable
            List<ResellerMobile> dgRow = new List<ResellerMobile>();
            // Only ResellerMobile items are kept. The view model receives a new list on every
            // selection change.
            foreach (var row in this.listGrid.SelectedItems)
            {
                var dg = row as ResellerMobile;
                if (dg == null)
                {
                    continue;
                }

                dgRow.Add(dg);
            }

            this.ViewModel.SelectedResellerMobiles = dgRow;
        }

        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            // The descriptor supplies the header text and read-only flag for whichever replacement
            // column is built below.
            var property = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            if (e.Column.UniqueName == "EmployeeName")
            {
                // The items come from GetEmployees and are read when the column asks, not copied
                // now. The bound value comes from EmployeeId, and the cell displays EmployeeName.
                var itemCombo = new DynamicComboBoxColumn<ResellerMobile, int?>(GetEmployees, "Name", "Id", m => m.EmployeeId, true) { DataMemberBinding = new Binding("EmployeeName"), Header = property.DisplayName, IsReadOnly = property.IsReadOnly };

                // Handlers are attached only to an editable column with an available view model. A
                // read-only column, or one built before the DataContext is set, gets no employee
                // handlers.
                if (!itemCombo.IsReadOnly && ViewModel != null)
                {
                    itemCombo.DropDownOpened += ViewModel.EmployeeComboOpened;
                    itemCombo.DropDownClosed += ViewModel.EmployeeCombClosed;
                    itemCombo.SelectionChanged += ViewModel.EmployeeChanged;
                }

                e.Column = itemCombo;
            }
            else if (e.Column.UniqueName == "ResellerType")
            {
                // The reseller type column binds ResellerType and takes its items from
                // GetResellerTypes.
                var itemCombo = new DynamicComboBoxColumn<ResellerMobile, ResellerSystem.Contracts.Enums.ResellerType>(GetResellerTypes, m => m.ResellerType, false) { DataMemberBinding = new Binding("ResellerType"), Header = property.DisplayName, IsReadOnly = property.IsReadOnly };

                e.Column = itemCombo;
            }

            // The base handler runs for every column, including the replaced ones, after e.Column
            // has been swapped.
            base.AutoGeneratingColumn(sender, e);
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // ToList copies the items before the loop, because the loop may remove entries from
            // ResellerMobiles.
            e.Items.Cast<ResellerMobile>().ToList().ForEach(m =>
            {
                m.ObjectState = WpfControls.Layout.ObjectState.Deleted;
                // Items whose Id is 0 are also removed from ResellerMobiles. All other items stay
                // in the collection, flagged Deleted.
                if (m.Id == 0)
                {
                    this.ViewModel.ResellerMobiles.Remove(m);
                }

                m.NotifyPropertyChanged(nameof(this.OnDeletingChangeObjectState));
            });

            // Cancelling stops the grid's own delete. Removal happens only through the state
            // change and the collection edit above.
            e.Cancel = true;
        }

        /// <summary>
        /// This is called by the employee column delegate, so it returns the view model's current
        /// list at the time of each call.
        /// </summary>
        private List<EmployeeService.Contracts.DTOs.EmployeeSimpleDTO> GetEmployees()
        {
            return ViewModel.Employees;
        }

        private List<ResellerSystem.Contracts.Enums.ResellerType> GetResellerTypes()
        {
            return ViewModel.ResellerTypes;
        }
    }
}
