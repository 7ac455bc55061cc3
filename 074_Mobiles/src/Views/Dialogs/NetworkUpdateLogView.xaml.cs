/*
 * Grid view listing network operator update log entries, built on a shared grid base control. The
 * constructor hands the named XAML parts to the base class before InitializeGrid, so they must be
 * assigned first. Selection changes push the selected entries into the view model, an ExpandGroups
 * change expands or collapses groups, and grid row deletion is always cancelled.
 */
using System.ComponentModel;
using Mobiles.Presentation;
using Mobiles.ViewModels.Dialogs;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Extensions;

namespace Mobiles.Views.Dialogs;

public partial class NetworkUpdateLogView : WPFGridCommonControl
{
    private NetworkUpdateLogViewModel viewModel;
    public NetworkUpdateLogView()
    {
        InitializeComponent();
        ContextMenus = GridContextMenu;
        GridView = listGrid;
        ColumnChooser = containerColumnChooser;
        TxtFilter = txtFilter;
        MainGrid = mainGrid;
        InitializeGrid();
    }

    /// <summary>
    /// Cached from DataContext on the first non-null read; a later DataContext change is not seen
    /// once cached.
    /// </summary>
    public NetworkUpdateLogViewModel ViewModel
    {
        get
        {
            if (viewModel == null)
            {
                viewModel = DataContext as NetworkUpdateLogViewModel;
            }
            return viewModel;
        }
    }

    public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
    {
        if (ViewModel == null)
            return;



        // Items that are not update log entries are skipped; an empty selection yields an empty
        // list, not null.
        var selectedUsers = new System.Collections.Generic.List<NetworkOperatorUpdateLog>();
        foreach (var item in listGrid.SelectedItems)
        {
            if (!(item is NetworkOperatorUpdateLog usr))
                continue;
            else
                selectedUsers.Add(usr);
        }

        ViewModel.SelectedUpdateLogs = selectedUsers;
    }
    public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "ExpandGroups")
        {
            if (ViewModel == null)
                return;

            SetExpanded(ViewModel.ExpandGroups);
        }
    }

    private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
    {
        // Cancelling every delete request stops the grid from removing rows itself.
        e.Cancel = true;
    }
}
