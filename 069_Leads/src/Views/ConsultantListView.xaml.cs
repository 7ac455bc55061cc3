using Leads.Presentation;
using Leads.Services;
using Leads.ViewModels;
using WpfControls.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Linq;
using System.Collections.Generic;
using EmployeeService.Contracts.DTOs;
using WpfControls.Layout;
using System.Windows;
using LeadSystem.Contracts.DTOs;

namespace Leads.Views
{
    public partial class ConsultantListView : WpfControls.WPFGridCommonControl
    {
        public ConsultantListView()
        {
            InitializeComponent();

            this.ContextMenus = this.GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = this.containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = this.txtFilter;

            this.InitializeGrid();
        }

        public ConsultantListViewModel ViewModel
        {
            get
            {
                if (this.viewModel == null)
                {
                    // Cached after the first successful cast; null until DataContext holds a
                    // ConsultantListViewModel.
                    this.viewModel = this.DataContext as ConsultantListViewModel;
                }
                return viewModel;
            }
        }

        private ConsultantListViewModel viewModel;

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (this.ViewModel == null)
            {
                return;
            }
            // The selection is rebuilt on each change from the items that are Consultant; others
            // are ignored.
            var selected = new List<Consultant>();
            foreach (var item in this.listGrid.SelectedItems)
            {
                var companyView = item as Consultant;
                if (companyView == null)
                {
                    continue;
                }
                selected.Add(companyView);
            }
            this.ViewModel.SelectedConsultantes = selected;
        }

        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            var propertyDescriptor = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            // Only the EmployeeName column is replaced. The combo box shows the employee Name,
            // stores the Id, and maps each Consultant by its EmployeeId, while the header and
            // read-only flag come from the property descriptor.
            if (e.Column.UniqueName=="EmployeeName")
            {
                var dynamicColumn = new DynamicComboBoxColumn<Consultant, int>(GetEmployees, "Name", "Id", m => m.EmployeeId, false);
                dynamicColumn.DataMemberBinding = new System.Windows.Data.Binding("EmployeeName");
                dynamicColumn.Header = propertyDescriptor.DisplayName;
                dynamicColumn.IsReadOnly = propertyDescriptor.IsReadOnly;

                // The selection handler is attached only to an editable column, and only when the
                // view model already exists at the time the column is generated.
                if (!dynamicColumn.IsReadOnly && this.ViewModel is not null)
                {
                    dynamicColumn.SelectionChanged += ViewModel.ConsultantSelectionChanged;
                }

                e.Column = dynamicColumn;
            }

            // The base handler still runs, now on the replaced column for EmployeeName.
            base.AutoGeneratingColumn(sender, e);
        }

        #region ObjectState in Grid 
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            var selectedItems = e.Items.Cast<Consultant>().ToList();
            selectedItems.ForEach(m =>
            {
                m.ObjectState = WpfControls.Layout.ObjectState.Deleted;
                // An unsaved consultant (Id 0) is removed from the list; saved ones stay, marked
                // Deleted, and the grid's own removal is cancelled below.
                if (m.Id == 0)
                {
                    this.ViewModel.Consultantes.Remove(m);
                }
                m.NotifyPropertyChanged(nameof(Consultant.ObjectState));
            });
            e.Cancel = true;
        }

        /// <summary>
        /// This is passed as a delegate, so the employee list is read from the view model when the
        /// column asks for it, not when the column is built.
        /// </summary>
        private List<EmployeeSimpleDTO> GetEmployees()
        {
            return ViewModel.Employees;
        }
        #endregion
    }
}
