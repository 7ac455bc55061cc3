/*
 * Code-behind for the employee grid: it hands its grid, context menu, column chooser and filter
 * box to the WPFGridCommonControl base, then copies the grid's selected rows into the view model's
 * SelectedEmployees. It applies a saved layout when the grid loads and follows the view model's
 * ExpandGroups setting.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using TeamsPresence.Presentation;
using TeamsPresence.ViewModels;
using WpfControls;

namespace TeamsPresence.Views;

public partial class TeamsEmployeeListView : WPFGridCommonControl
{
    public TeamsEmployeeListView()
    {
        InitializeComponent();

        ContextMenus = GridContextMenu;
        GridView = listGrid;
        ColumnChooser = containerColumnChooser;
        TxtFilter = txtFilter;

        InitializeGrid();
    }

    private TeamsEmployeeListViewModel viewModel;

    /// <summary>
    /// A failed cast stores null, so the lookup is retried on each access until DataContext is a
    /// TeamsEmployeeListViewModel.
    /// </summary>
    public TeamsEmployeeListViewModel ViewModel => viewModel ??= DataContext as TeamsEmployeeListViewModel;

    public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
    {
        if (ViewModel is null)
        {
            return;
        }

        // Reading ViewModel above also fills the viewModel field used at the end. A new list is
        // built each time, so the setter always receives a different instance and raises a
        // notification.
        var selectedEmployees = new List<Employee>();
        foreach (var item in listGrid.SelectedItems)
        {
            if (item is not Employee employee)
            {
                continue;
            }

            selectedEmployees.Add(employee);
        }

        viewModel.SelectedEmployees = selectedEmployees;
    }

    public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "ExpandGroups")
        {
            viewModel = DataContext as TeamsEmployeeListViewModel;

            if (viewModel is null)
            {
                return;
            }

            SetExpanded(viewModel.ExpandGroups);
        }
    }

    public override void Grid_Loaded(object sender, RoutedEventArgs e)
    {
        base.Grid_Loaded(sender, e);

        columnList.Items.SortDescriptions.Add(new SortDescription("Header", ListSortDirection.Ascending));

        if (Layout != null)
        {
            SetLayout(Layout);
            // Clearing Layout means the saved layout is applied only once, not on later loads.
            Layout = null;
        }

        if (!AnyVisibleColumns())
            ColumnChooser.Visibility = Visibility.Visible;

        ViewModel.ViewLoaded();
    }

    private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
    {
        // Restore from deleting change object state
        e.Cancel = true;
    }
}
