using Autofac;
using CommonDTO.Extensions;
using Employees.Presentations;
using Employees.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations;
using WpfControls;
using WpfControls.Controls;
using WpfControls.Layout;

namespace Employees.Views
{
    /// <summary>
    /// Interaction logic for EmployeeListView.xaml
    /// </summary>
    public partial class EmployeeListView : WPFGridCommonControl
    {
        private EmployeeListViewModel viewModel = null;

        public EmployeeListView()
        {
            InitializeComponent();
            // The base class members are set to this view's named XAML elements before
            // InitializeGrid is called.
            this.ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            InitializeGrid();
        }

        /// <summary>
        /// Caches the DataContext cast on first success. While it is null, each get retries the
        /// cast. Once it is set, a later DataContext change is not picked up.
        /// </summary>
        public EmployeeListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as EmployeeListViewModel;
                }
                return viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;

            // A new list is built on every change, and non-Employee items are skipped. So with
            // three selected rows where one is not an Employee, the view model gets two.
            List<Employee> selectedEmployees = new List<Employee>();
            var selectedItems = GridView.SelectedItems;
            foreach (var item in selectedItems)
            {
                var employee = item as Employee;
                if (employee != null)
                {
                    selectedEmployees.Add(employee);
                }
            }
            ViewModel.SelectedEmployees = selectedEmployees;
        }

        /// <summary>
        /// Every branch sets the header by translating the property's DisplayName.
        /// </summary>
        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            // Get the property descriptor for the column
            var pDescriptor = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

            base.AutoGeneratingColumn(sender, e);
            if (e.Column.UniqueName == "Picture")
            {
                // Picture values are shown as a filled image no wider than 200, bound to the
                // property with the same name.
                var Column = new GridViewImageColumn();
                Column.ImageStretch = Stretch.Fill;
                Column.MaxWidth = 200;
                Column.DataMemberBinding = new System.Windows.Data.Binding(e.Column.UniqueName);
                Column.Header = Translation.GetTranslation(pDescriptor.DisplayName);
                e.Column = Column;
            }
            else if (e.Column.UniqueName == "Closed")
            {
                // The first function gives the cell text: the Closed date as a short date, or null
                // while the employee is open. The second runs on click.
                var Column = new ButtonColumn(o =>
                {
                    if (o is Employee emp) return emp.Closed?.ToShortDateString();
                    return null;
                }, async (o) =>
                {
                    if (o is Employee emp)
                    {
                        // No Closed value means the employee is active, so the click asks to close
                        // it. Otherwise the click asks to reactivate it. Nothing changes unless
                        // the user answers Yes.
                        if (!emp.Closed.HasValue)
                        {
                            if (MessageBox.Show(Translation.GetTranslation("Are you sure you want to close ?"), Translation.GetTranslation("Close"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                await ViewModel.CloseEmployee(emp);
                            }
                        }
                        else
                        {
                            if (MessageBox.Show(Translation.GetTranslation("Are you sure you want to reactivate it ?"), Translation.GetTranslation("Reactivate"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                await ViewModel.ReactivateEmployee(emp);
                            }
                        }
                    }
                });

                // The button column reuses the generated column's binding when that column is a
                // GridViewDataColumn.
                var oldColumn = e.Column as GridViewDataColumn;
                if (oldColumn != null)
                {
                    Column.DataMemberBinding = oldColumn.DataMemberBinding;
                }
                Column.Header = Translation.GetTranslation(pDescriptor.DisplayName);
                e.Column = Column;
            }
            else if (e.Column.UniqueName == "Birthday")
            {
                e.Column.Header = Translation.GetTranslation(pDescriptor.DisplayName);
                (e.Column as GridViewDataColumn).DataFormatString = "d";
            }
            else if (e.Column.UniqueName == "DepartmentName")
            {
                // The items are read through a function, so the column sees the current
                // Departments list each time it is used. It displays "Name", uses "ID" as the
                // value, and reads DepartmentId from the row.
                var Column = new DynamicComboBoxColumn<Employee, int?>(() => ViewModel.Departments, "Name", "ID", e => e.DepartmentId, true);
                Column.DataMemberBinding = new System.Windows.Data.Binding("DepartmentName");
                Column.Header = Translation.GetTranslation(pDescriptor.DisplayName);
                Column.IsReadOnly = pDescriptor.IsReadOnly;
                // Typing in the filter matches entries that start with the entered text.
                Column.UseFiter(TextSearchMode.StartsWith);
                e.Column = Column;
            }
            else if (e.Column.UniqueName == "AccessLevelName")
            {
                // Same setup as the department column, but it takes AccessLevels, uses "Id" as the
                // value and reads AccessLevelId.
                var Column = new DynamicComboBoxColumn<Employee, int?>(() => ViewModel.AccessLevels, "Name", "Id", e => e.AccessLevelId, true);
                Column.DataMemberBinding = new System.Windows.Data.Binding("AccessLevelName");
                Column.Header = Translation.GetTranslation(pDescriptor.DisplayName);
                Column.IsReadOnly = pDescriptor.IsReadOnly;
                Column.UseFiter(TextSearchMode.StartsWith);
                e.Column = Column;
            }
            else
            {
                e.Column.Header = Translation.GetTranslation(pDescriptor.DisplayName);
            }
        }

        public override void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only ExpandGroups is handled; other property changes are ignored.
            if (e.PropertyName == "ExpandGroups")
            {
                if (ViewModel == null)
                    return;

                SetExpanded(ViewModel.ExpandGroups);
            }
        }

        public bool IsReorderable => true;

        private void listGrid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            // The items are copied first, so removing from Employees inside the loop does not
            // change the sequence being walked.
            foreach (var item in e.Items.Cast<Employee>().ToList())
            {
                item.ObjectState = ObjectState.Deleted;
                // An Id of 0 marks a row that was never saved, so it is removed at once. Saved
                // rows stay in the list, flagged Deleted.
                if (item.Id == 0)
                {
                    ViewModel.Employees.Remove(item);
                }
            }
            // Cancelling stops the grid from removing the rows itself; the flags and removals
            // above are the only effect.
            e.Cancel = true;
        }

        public override void InitializeRowContextMenuItems()
        {
            // The Id "ShowHistory" is the key matched in GridContextMenu_ItemClick.
            RowContextMenuItems = new ObservableCollection<ContextMenuItem>() {
                new ContextMenuItem() { Id= "ShowHistory",OriginalText =Translation.GetTranslation("Show History")}
            };
        }

        public override void GridContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            base.GridContextMenu_Opened(sender, e);
            var item = sender as RadContextMenu;
            var row = item.GetClickedElement<GridViewRow>();
            if (row != null && !row.IsInEditMode)
            {
                // The right-clicked row becomes selected and current, so the menu acts on it. A
                // row in edit mode is left as it is.
                row.IsSelected = row.IsCurrent = true;
            }
        }

        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            // The item's DataContext is expected to be one of the ContextMenuItem entries set up
            // for the menu.
            ContextMenuItem item = ((e.OriginalSource as RadMenuItem).DataContext as ContextMenuItem);
            switch (item.Id)
            {
                case "ShowHistory":
                    // If no row was clicked, Show History does nothing.
                    if (ClickedRow != null)
                    {
                        ViewModel.ShowHistory(ClickedRow.DataContext as Employee);
                    }
                    break;
                default:

                    // Ids not handled here go to the base class handler.
                    base.GridContextMenu_ItemClick(sender, e);
                    break;
            }
        }
    }
}
