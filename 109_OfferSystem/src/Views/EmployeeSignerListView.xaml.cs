/*
 * Code-behind for a Telerik grid of employee/signer rows. The constructor hands its XAML parts to
 * the base grid control. Selection changes send the selected rows to the view model. Column
 * generation swaps the two name columns for combo columns that list the view model's employees.
 * Deleting rows only marks them as deleted, and removes just those with Id 0 from the view model's
 * collection.
 */
using EmployeeService.Contracts.DTOs;
using OfferSystem.Presentations;
using OfferSystem.ViewModels;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace OfferSystem.Views
{
    public partial class EmployeeSignerListView : WpfControls.WPFGridCommonControl
    {
        /// <summary>
        /// Filled lazily from DataContext by the ViewModel getter.
        /// </summary>
        private EmployeeSignerListViewModel viewModel;

        public EmployeeSignerListView()
        {
            InitializeComponent();
            // Every grid part is assigned before InitializeGrid runs on the last line.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            InitializeGrid();
        }

        public EmployeeSignerListViewModel ViewModel
        {
            get
            {
                // If DataContext is not an EmployeeSignerListViewModel, the field stays null and
                // the cast is retried on the next access.
                if (viewModel == null)
                {
                    viewModel = DataContext as EmployeeSignerListViewModel;
                }

                return viewModel;
            }
        }
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;
            // Non-EmployeeSigner items are skipped, and a new list is assigned on every change, so
            // an empty selection gives an empty list.
            var employees = new List<EmployeeSigner>();
            foreach (var item in listGrid.SelectedItems)
            {
                if (!(item is EmployeeSigner value))
                    continue;

                employees.Add(value);
            }
            ViewModel.SelectedEmployeeSigners = employees;
        }

        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            var descriptor = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            if (e.Column.UniqueName == nameof(EmployeeSigner.EmployeeName))
            {
                // The combo's items come from GetEmployees, with the member names "Name" and "Id",
                // and the row's EmployeeId as its key.
                var column = new WpfControls.Controls.DynamicComboBoxColumn<EmployeeSigner, int>(GetEmployees, "Name"
                        , "Id", m => m.EmployeeId);
                column.DataMemberBinding = new System.Windows.Data.Binding(nameof(EmployeeSigner.EmployeeName));
                column.Header = descriptor.DisplayName;
                column.IsReadOnly = descriptor.IsReadOnly;
                if (!column.IsReadOnly)
                {
                    // Handlers are attached only if a view model exists when the column is
                    // generated, so a DataContext set later leaves this column without them.
                    if (ViewModel != null)
                    {
                        column.DropDownOpened += ViewModel.EmployeeComboOpened;
                        column.DropDownClosed += ViewModel.EmployeeCombClosed;
                        column.SelectionChanged += ViewModel.EmployeeChanged;
                    }
                }
                e.Column = column;
            }
            else if (e.Column.UniqueName == nameof(EmployeeSigner.SignerEmployeeName))
            {
                // Same as the EmployeeName column, but keyed on SignerEmployeeId and reporting to
                // SignerEmployeeChanged.
                var column = new WpfControls.Controls.DynamicComboBoxColumn<EmployeeSigner, int>(GetEmployees, "Name"
                        , "Id", m => m.SignerEmployeeId);
                column.DataMemberBinding = new System.Windows.Data.Binding(nameof(EmployeeSigner.SignerEmployeeName));
                column.Header = descriptor.DisplayName;
                column.IsReadOnly = descriptor.IsReadOnly;
                if (!column.IsReadOnly)
                {
                    if (ViewModel != null)
                    {
                        column.DropDownOpened += ViewModel.EmployeeComboOpened;
                        column.DropDownClosed += ViewModel.EmployeeCombClosed;
                        column.SelectionChanged += ViewModel.SignerEmployeeChanged;
                    }
                }
                e.Column = column;
            }
            // Runs after e.Column may have been replaced, so the base sees the combo column.
            base.AutoGeneratingColumn(sender, e);
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // ToList takes a snapshot first, so removing rows from EmployeeSigners does not
            // disturb this loop.
            e.Items.Cast<EmployeeSigner>().ToList().ForEach(m =>
            {
                m.ObjectState = WpfControls.Layout.ObjectState.Deleted;
                // Rows with a nonzero Id stay in the collection, marked Deleted.
                if (m.Id == 0)
                {
                    ViewModel.EmployeeSigners.Remove(m);
                }
                m.NotifyPropertyChanged(nameof(EmployeeSigner.ObjectState));
            });
            // Cancelling keeps the grid from deleting the rows itself.
            e.Cancel = true;
        }

        private List<EmployeeSimpleDTO> GetEmployees()
        {
            // This throws if ViewModel is null.
            return ViewModel.Employees;
        }
    }
}
