/*
 * Code-behind for the employee state grid. It hands the named XAML elements to the base control,
 * finds the view model through DataContext, and copies the selected EmployeeState rows into the
 * view model on every selection change.
 */
using EmployeeService.Contracts.DTOs;
using EmployeeStateSystem.Contracts.DTOs;
using EmployeeStateWPF.Presentations;
using EmployeeStateWPF.ViewModels;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;

namespace EmployeeStateWPF.Views
{
    public partial class EmployeeStateListView : WPFGridCommonControl
    {
        private EmployeeStateListViewModel viewModel;

        public EmployeeStateListView()
        {
            InitializeComponent();
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            InitializeGrid();
        }


        public EmployeeStateListViewModel ViewModel
        {
            get
            {
                // The cast is stored once it succeeds. It is retried only while it is still null,
                // so a later DataContext change is ignored.
                viewModel ??= DataContext as EmployeeStateListViewModel;
                return viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel is null)
            {
                return;
            }
            // A new list is built on each change so the view model receives a new reference. Rows
            // that are not EmployeeState are left out.
            var selectedEmployeeStates = new List<EmployeeState>();
            foreach (var item in listGrid.SelectedItems)
            {
                if (item is not EmployeeState employeeState)
                {
                    continue;
                }
                selectedEmployeeStates.Add(employeeState);
            }
            ViewModel.SelectedEmployeeStates = selectedEmployeeStates;
        }
    }
}
