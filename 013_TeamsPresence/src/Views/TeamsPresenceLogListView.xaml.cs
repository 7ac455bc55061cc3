/*
 * Code-behind for the presence log grid: it hands its grid, column chooser and filter box to the
 * WPFGridCommonControl base and copies the grid's selected rows into the view model's
 * SelectedPresenceLogs. When the grid loads, it applies any saved layout once, shows the column
 * chooser if no column is visible, and then tells the view model the view is loaded.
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

public partial class TeamsPresenceLogListView : WPFGridCommonControl
{
    public TeamsPresenceLogListView()
    {
        InitializeComponent();

        GridView = listGrid;
        ColumnChooser = containerColumnChooser;
        TxtFilter = txtFilter;

        InitializeGrid();
    }

    private TeamsPresenceLogListViewModel viewModel;

    /// <summary>
    /// A failed cast leaves the field null, so the lookup is retried on each access until
    /// DataContext is a TeamsPresenceLogListViewModel.
    /// </summary>
    public TeamsPresenceLogListViewModel ViewModel => viewModel ??= DataContext as TeamsPresenceLogListViewModel;

    public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
    {
        if (ViewModel is null)
        {
            return;
        }

        // Items that are not PresenceLog are skipped; the viewModel field assigned below was
        // filled by the ViewModel check above.
        var selectedPresenceLogs = new List<PresenceLog>();
        foreach (var item in listGrid.SelectedItems)
        {
            if (item is not PresenceLog presenceLog)
            {
                continue;
            }

            selectedPresenceLogs.Add(presenceLog);
        }

        viewModel.SelectedPresenceLogs = selectedPresenceLogs;
    }

    public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "ExpandGroups")
        {
            // Re-reading DataContext here picks up a view model that has replaced the one cached
            // by the first lookup.
            viewModel = DataContext as TeamsPresenceLogListViewModel;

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
