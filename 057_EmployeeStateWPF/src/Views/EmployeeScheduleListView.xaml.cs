/*
 * Code-behind for the schedule grid. It hands the named XAML elements to the base control, adds a
 * row-details toggle column, and copies the grid's selected schedules into the view model. Nested
 * phone-action and recurrence grids register themselves when they load. Their column headers are
 * then translated and translated again on every TranslateNow, and Dispose drops the registered
 * grids.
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
    public partial class EmployeeScheduleListView : WPFGridCommonControl
    {
        private EmployeeScheduleListViewModel viewModel;
        /// <summary>
        /// These lists hold every nested grid that has raised Loaded, so later translations can
        /// reach grids created after startup.
        /// </summary>
        private readonly List<RadGridView> phoneActionViews = new();
        private readonly List<RadGridView> recurrenceViews = new();

        public EmployeeScheduleListView()
        {
            InitializeComponent();
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            GridView.Columns.Add(new GridViewToggleRowDetailsColumn() { UniqueName = "ToggleRowDetails" });
            InitializeGrid();
        }


        public EmployeeScheduleListViewModel ViewModel
        {
            get
            {
                // The cast is stored once it succeeds. While DataContext is null or of another
                // type, each access tries again. A later DataContext change is not picked up after
                // a successful cast.
                viewModel ??= DataContext as EmployeeScheduleListViewModel;
                return viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel is null)
            {
                return;
            }
            // A fresh list is built on each change, so the view model's reference-compare setter
            // always notifies. Selected items that are not EmployeeSchedule are skipped.
            var selectedEmployeeSchedule = new List<EmployeeSchedule>();
            foreach (var item in listGrid.SelectedItems)
            {
                if (item is not EmployeeSchedule employeeSchedule)
                {
                    continue;
                }
                selectedEmployeeSchedule.Add(employeeSchedule);
            }
            ViewModel.SelectedEmployeeSchedules = selectedEmployeeSchedule;
        }

        private void PhoneActionsGrid_Loaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is RadGridView))
            {
                return;
            }

            // A grid is appended on each Loaded event it raises.
            phoneActionViews.Add(sender as RadGridView);

            // This translates every registered grid, not just the one that just loaded.
            TranslateSubTables();
        }

        private void RecurrencesGrid_Loaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is RadGridView))
            {
                return;
            }

            recurrenceViews.Add(sender as RadGridView);

            TranslateSubTables();
        }

        public override void TranslateNow()
        {
            base.TranslateNow();
            TranslateSubTables();
        }

        private void TranslateSubTables()
        {
            foreach (var view in phoneActionViews)
            {
                foreach (var column in view.Columns)
                {
                    // Resetting the header to its base text from ColumnsTexts keeps translation
                    // from running on an already translated header. Columns without an entry have
                    // their current header translated again.
                    if (ColumnsTexts.ContainsKey(column.UniqueName))
                    {
                        column.Header = ColumnsTexts[column.UniqueName];
                    }

                    column.Header = Translations.Translation.GetTranslation(column.Header);
                }
            }

            foreach (var view in recurrenceViews)
            {
                foreach (var column in view.Columns)
                {
                    if (ColumnsTexts.ContainsKey(column.UniqueName))
                    {
                        column.Header = ColumnsTexts[column.UniqueName];
                    }

                    column.Header = Translations.Translation.GetTranslation(column.Header);
                }
            }
        }

        public override void Dispose()
        {
            // The lists are emptied before base disposal so the view no longer holds the nested
            // grids.
            phoneActionViews.Clear();
            recurrenceViews.Clear();
            base.Dispose();
        }
    }
}
