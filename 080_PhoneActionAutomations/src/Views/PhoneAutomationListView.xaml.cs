using PhoneActionAutomations.Models;
using PhoneActionAutomations.Presentations;
using PhoneActionAutomations.ViewModels;
using PhoneActionsHandler.Contracts.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Controls;
using WpfControls.Layout;

namespace PhoneActionAutomations.Views
{
    /// <summary>
    /// Interaction logic for PhoneAutomationListView.xaml
    /// </summary>
    public partial class PhoneAutomationListView : WPFGridCommonControl
    {
        /// <summary>
        /// Filled from DataContext on first successful cast and kept from then on.
        /// </summary>
        private PhoneAutomationListViewModel viewModel;
        public PhoneAutomationListView()
        {
            InitializeComponent();
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            InitializeGrid();
        }
        public PhoneAutomationListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = this.DataContext as PhoneAutomationListViewModel;
                }
                return viewModel;
            }
        }

        /// <summary>
        /// Builds a fresh list of selected PhoneAutomation rows and skips other items; an empty
        /// selection yields an empty list.
        /// </summary>
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }
            List<PhoneAutomation> selection = new List<PhoneAutomation>();

            foreach (object item in listGrid.SelectedItems)
            {
                PhoneAutomation automation = item as PhoneAutomation;
                if (automation == null)
                {
                    continue;
                }
                selection.Add(automation);
            }
            ViewModel.SelectedPhoneAutomations = selection;
        }

        /// <summary>
        /// The base generation runs first; only columns named EmployeeName, StartTypeName or
        /// CallDirectionName are then swapped for combo box columns.
        /// </summary>
        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            base.AutoGeneratingColumn(sender, e);
            var propertyDescriptor = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            // The employee column gets each row's Employees, the "Name" and "Id" member names and
            // the EmployeeId selector, and displays EmployeeName.
            if (e.Column.UniqueName == "EmployeeName")
            {
                DynamicComboBoxColumn<PhoneAutomation, int> column = new DynamicComboBoxColumn<PhoneAutomation, int>(m => m.Employees, "Name", "Id", m => m.EmployeeId);
                column.DataMemberBinding = new Binding("EmployeeName");
                // Header and read-only state are copied from the property descriptor, so the
                // replacement column keeps the generated column's caption and editability.
                column.Header = propertyDescriptor.DisplayName;
                column.IsReadOnly = propertyDescriptor.IsReadOnly;
                // The handler is attached only if the column is editable and the view model
                // already exists when the column is generated; otherwise edits in this column
                // reach no handler.
                if (!column.IsReadOnly && ViewModel != null)
                {
                    column.SelectionChanged += ViewModel.EmployeeChanged;
                }
                e.Column = column;
            }
            if (e.Column.UniqueName == "StartTypeName")
            {
                // Options are every StartType value from GetStartTypes, and the row's StartType is
                // the selected value.
                DynamicComboBoxColumn<PhoneAutomation, StartType> column = new DynamicComboBoxColumn<PhoneAutomation, StartType>(GetStartTypes, m => m.StartType);
                column.DataMemberBinding = new Binding("StartTypeName");
                column.Header = propertyDescriptor.DisplayName;
                column.IsReadOnly = propertyDescriptor.IsReadOnly;
                if (!column.IsReadOnly && ViewModel != null)
                {
                    column.SelectionChanged += ViewModel.StartTypeChanged;
                }
                e.Column = column;
            }
            if (e.Column.UniqueName == "CallDirectionName")
            {
                // Same pattern for CallDirection, with options from GetCallDirection and
                // CallDirectionChanged as the edit handler.
                DynamicComboBoxColumn<PhoneAutomation, CallDirection> column = new DynamicComboBoxColumn<PhoneAutomation, CallDirection>(GetCallDirection, m => m.CallDirection);
                column.DataMemberBinding = new Binding("CallDirectionName");
                column.Header = propertyDescriptor.DisplayName;
                column.IsReadOnly = propertyDescriptor.IsReadOnly;
                if (!column.IsReadOnly && ViewModel != null)
                {
                    column.SelectionChanged += ViewModel.CallDirectionChanged;
                }
                e.Column = column;
            }
        }


        /// <summary>
        /// Every deleted row is flagged Deleted, but only unsaved rows (Id 0) leave the collection.
        /// For example, deleting rows with Id 0 and Id 5 removes the first and keeps the second,
        /// now flagged. Cancel stops the grid from removing rows itself.
        /// </summary>
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            e.Items.Cast<PhoneAutomation>()
                .ToList()
                .ForEach(m =>
                {
                    m.ObjectState = ObjectState.Deleted;
                    if (m.Id == 0)
                    {
                        ViewModel.PhoneAutomations.Remove(m);
                    }
                });
            e.Cancel = true;
        }

        /// <summary>
        /// Enum.GetValues returns every defined StartType value; a new list is built on each call.
        /// </summary>
        private List<StartType> GetStartTypes()
        {
            return Enum.GetValues(typeof(StartType)).Cast<StartType>().ToList();
        }

        private List<CallDirection> GetCallDirection()
        {
            return Enum.GetValues(typeof(CallDirection)).Cast<CallDirection>().ToList();
        }

        /// <summary>
        /// Adds the history entry after the base items; its Id "HistoryColumn" is what
        /// GridContextMenu_ItemClick checks for.
        /// </summary>
        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();
            RowContextMenuItems.Add(new ContextMenuItem() { Id = "HistoryColumn", OriginalText = "Show History" });
        }

        public override void GridContextMenu_ItemClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // The clicked item's data context is the ContextMenuItem that was added. The
            // "HistoryColumn" entry opens history, and any other Id goes to the base handler.
            var column = (((e.OriginalSource as RadMenuItem)?.DataContext) as ContextMenuItem);

            if (column.Id == "HistoryColumn")
            {
                ViewModel.ShowHistory();
            }
            else
            {
                base.GridContextMenu_ItemClick(sender, e);
            }
        }

    }
}
