using EmployeeCompanyAccess.Presentation;
using EmployeeCompanyAccess.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls.Controls;

namespace EmployeeCompanyAccess.Views
{
    public partial class EmployeeCompanyAccessListView : WpfControls.WPFGridCommonControl
    {

		#region Variables

		private EmployeeCompanyAccessListViewModel viewModel;

		#endregion

		#region Constructor

		public EmployeeCompanyAccessListView()
        {
            InitializeComponent();

            // The controls are handed to the base before InitializeGrid runs.
            ContextMenus = GridContextMenu;
	    GridView = listGrid;
	    ColumnChooser = containerColumnChooser;
	    ColumnListView = columnList;
            TxtFilter = txtFilter;
            InitializeGrid();
        }

		#endregion

		#region Properties
	        
		public EmployeeCompanyAccessListViewModel ViewModel
		{
			get
			{
				if (viewModel == null)
				    viewModel = this.DataContext as EmployeeCompanyAccessListViewModel;
				return viewModel;
			}
		}

		#endregion

		#region Events

		public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
	    {
			if (ViewModel == null)
				return;

			// A new list is built each time, so the view model's reference check passes and the
			// row count text updates. Selected items of other types are skipped.
			var employeeCompanies = new System.Collections.Generic.List<EmployeeCompanyAccess.Presentation.EmployeeCompany>();
			foreach (var s in listGrid.SelectedItems)
			{
				var obj = s as EmployeeCompanyAccess.Presentation.EmployeeCompany;
				if (obj == null)
					continue;

				employeeCompanies.Add(obj);
			}

			ViewModel.SelectedEmployeeCompanies = employeeCompanies;
	    }

		public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
	    {
            var property = e.ItemPropertyInfo.Descriptor as System.ComponentModel.PropertyDescriptor;
                
            if (e.Column.UniqueName == nameof(EmployeeCompany.EmployeeCompanyName))
            {
                // The combo shows each company's DisplayString and writes its Id into
                // EmployeeCompanyId. GetCompanies is passed as a delegate, so the list is read
                // from the view model when the delegate is called rather than now.
                var columnEmployeeCompanyName = new DynamicComboBoxColumn<EmployeeCompany, int>(GetCompanies, nameof(elbeLix.Company.DisplayString), nameof(elbeLix.Company.Id), m => m.EmployeeCompanyId);
                columnEmployeeCompanyName.DataMemberBinding = new System.Windows.Data.Binding(nameof(EmployeeCompany.EmployeeCompanyName));
                columnEmployeeCompanyName.Header = property?.DisplayName;
		        columnEmployeeCompanyName.IsReadOnly = property.IsReadOnly;
                // Editable columns remap names after a pick, but only if the view model is already
                // available when the columns are generated.
                if (!columnEmployeeCompanyName.IsReadOnly && ViewModel != null)
                {
                    columnEmployeeCompanyName.SelectionChanged += ViewModel.EmployeeCompanySelectionChanged;
                }

                e.Column = columnEmployeeCompanyName;
            }
            else if (e.Column.UniqueName == nameof(EmployeeCompany.EmployeeName))
            {
                // The same applies to employees: the pair's Value is shown and its Key is written
                // into EmployeeId.
                var columnEmployeeName = new DynamicComboBoxColumn<EmployeeCompany, int>(GetEmployees, nameof(KeyValuePair<int, string>.Value), nameof(KeyValuePair<int, string>.Key), m => m.EmployeeId);
                columnEmployeeName.DataMemberBinding = new System.Windows.Data.Binding(nameof(EmployeeCompany.EmployeeName));
                columnEmployeeName.Header = property?.DisplayName;
		        columnEmployeeName.IsReadOnly = property.IsReadOnly;
                if (!columnEmployeeName.IsReadOnly && ViewModel != null)
                {
                    columnEmployeeName.SelectionChanged += ViewModel.EmployeeCompanySelectionChanged;
                }

                e.Column = columnEmployeeName;
            }

            base.AutoGeneratingColumn(sender, e);
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Rows never saved (Id 0) are removed outright. Saved rows stay in the grid marked
            // Deleted until SaveData deletes them through the service.
            e.Items.Cast<EmployeeCompany>()
                .ToList()
                .ForEach(m => 
            {
                m.ObjectState = WpfControls.Layout.ObjectState.Deleted;
                if (m.Id == 0)
                {
                    ViewModel.EmployeeCompanies.Remove(m);
                }

                m.NotifyPropertyChanged(nameof(EmployeeCompany.ObjectState));
            });

            // Cancels the grid's own removal so that saved rows stay in the collection for
            // SaveData.
            e.Cancel = true;
        }

        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int?, string>> GetEmployees() => ViewModel.Employees;

        System.Collections.Generic.List<elbeLix.Company> GetCompanies() => ViewModel.Companies;

		#endregion
	}

}
