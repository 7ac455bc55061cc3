/*
 * Code-behind for a Telerik grid of sales numbers, built on WPFGridCommonControl. The constructor
 * hands the grid and context menu to the base class, then builds the header and row menu items and
 * the grid. When the DataContext becomes a SalesNumberOverviewViewModel, the view registers itself
 * as that view model's TranslateView and listens for its property changes, turning SearchText
 * changes into the grid's search-by-text command. Which row menu entries appear depends on the
 * selected status code, and choosing one calls back into the view model to reserve or release
 * numbers. Column headers switch between From/To and Number according to ShowAsRanges.
 */
using NumberCentral.ViewModels;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
using System.Windows.Input;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations;
using WpfControls;
using WpfControls.Controls.Numbers;
using WpfControls.Layout;
using Binding = System.Windows.Data.Binding;

namespace NumberCentral.Views;

/// <summary>
/// Interaction logic for SalesNumberOverviewView.xaml
/// </summary>
public partial class SalesNumberOverviewView : WPFGridCommonControl
{
    /// <summary>
    /// Null until the DataContext is a SalesNumberOverviewViewModel; it is replaced on every
    /// DataContext change.
    /// </summary>
    private SalesNumberOverviewViewModel viewModel = null;
    /// <summary>
    /// The full set of row items; GridContextMenu_Opened copies a subset of these into the menu for
    /// the current status.
    /// </summary>
    private ObservableCollection<ContextMenuItem> rowContextMenuItems;
    public SalesNumberOverviewView()
    {
        InitializeComponent();
        GridView = numbersGrid;
        ContextMenus = NumberContextMenu;
        DataContextChanged += SalesNumberOverviewView_DataContextChanged;
        InitializeHeaderContextMenuItems();
        InitializeRowContextMenuItems();
        InitializeGrid();
    }

    /// <summary>
    /// Only SearchText changes are acted on; every other property notification is ignored.
    /// </summary>
    public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(SalesNumberOverviewViewModel.SearchText))
        {
            DoSearchByText((sender as SalesNumberOverviewViewModel).SearchText);
        }
    }

    /// <summary>
    /// Runs Telerik's built-in SearchByText routed command with the grid as target, so the grid
    /// applies its own text search.
    /// </summary>
    public void DoSearchByText(string searchText)
    {
        ((RoutedUICommand)RadGridViewCommands.SearchByText).Execute(searchText, numbersGrid);
    }

    private void SalesNumberOverviewView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // A DataContext of any other type leaves viewModel null, which the checkbox handler
        // tolerates by returning early.
        viewModel = DataContext as SalesNumberOverviewViewModel;
        if (viewModel != null)
        {
            // Gives the view model a reference back to this view; cbbStatus_Loaded triggers
            // translation through this same reference.
            viewModel.TranslateView = this;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }
    }


    private void CheckBox_Checked(object sender, RoutedEventArgs e)
    {
        if (viewModel is null)
        {
            return;
        }
        // In range mode the first two range columns are titled From and To; otherwise only the
        // first column is retitled Number and the To header keeps whatever it had.
        if (viewModel.ShowAsRanges)
        {
            numbersGrid.Columns["Range.RangeFromStr"].Header = Translation.GetTranslation("From");
            numbersGrid.Columns["Range.RangeToStr"].Header = Translation.GetTranslation("To");
        }
        else
        {
            (numbersGrid.Columns["Range.RangeFromStr"] as GridViewColumn).Header = Translation.GetTranslation("Number");
        }
    }

    /// <summary>
    /// Reapplies only the From/Number title of the first column and does nothing while no status is
    /// selected; the To header is not touched here.
    /// </summary>
    private void cbbStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (viewModel.SelectedStatus != null)
        {
            if (viewModel.ShowAsRanges)
            {
                numbersGrid.Columns["Range.RangeFromStr"].Header = Translation.GetTranslation("From");
            }
            else
            {
                (numbersGrid.Columns["Range.RangeFromStr"] as GridViewColumn).Header =
                    Translation.GetTranslation("Number");
            }
        }
    }

    private void cbbStatus_Loaded(object sender, RoutedEventArgs e)
    {
        // Translation runs first and the header rule second; passing null for sender and args
        // works because the handler reads neither.
        viewModel.TranslateView.TranslateNow();
        cbbStatus_SelectionChanged(null, null);
    }

    /// <summary>
    /// Built once in the constructor; each Id is the key that GridContextMenu_Opened filters on and
    /// GridContextMenu_ItemClick switches on.
    /// </summary>
    public override void InitializeRowContextMenuItems()
    {
        var contextMenus = new ObservableCollection<ContextMenuItem>()
        {
            new ContextMenuItem() { OriginalText = "Reserver numre", Id = "Reserve" },
            new ContextMenuItem() { OriginalText = "Frigiv numre", Id = "Release" },
        };

        rowContextMenuItems = contextMenus;
    }

    public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
    {
        // The clicked item's DataContext is the ContextMenuItem it was bound from, so its Id
        // selects the action.
        var menuItem = (e.OriginalSource as RadMenuItem).DataContext as ContextMenuItem;
        switch (menuItem.Id)
        {
            // Header actions need the right-clicked header and its column, and are skipped when
            // either is missing.
            case "HideColumn":
                if (ClickedHeader != null && ClickedHeader.Column != null)
                {
                    HideColumn(ClickedHeader.Column);
                }
                break;
            case "GroupColumn":
                if (ClickedHeader != null && ClickedHeader.Column != null)
                {
                    ColumnGroupDescriptor columnGroup = new ColumnGroupDescriptor();
                    columnGroup.Column = ClickedHeader.Column;
                    numbersGrid.GroupDescriptors.Add(columnGroup);
                }
                break;
            // Row actions are handed to the view model.
            case "Reserve":
                viewModel.ShowReserveDialog();
                break;
            case "Release":
                viewModel.ReleaseNumbers();
                break;
            default:
                break;
        }
    }

    public override void GridContextMenu_Opened(object sender, RoutedEventArgs e)
    {
        // When a header was clicked the menu items are left as they are; only row clicks rebuild
        // them.
        if (ClickedHeader != null)
        {
            return;
        }

        ObservableCollection<ContextMenuItem> contextMenuItems = new ObservableCollection<ContextMenuItem>();

        // Status codes 1, 6 and 10 offer Reserve, and 6 and 2 offer Release: code 6 shows both,
        // code 2 only Release, and any other code or no status leaves the menu empty.
        if (viewModel.SelectedStatus?.Code == 1 || viewModel.SelectedStatus?.Code == 6 ||
            viewModel.SelectedStatus?.Code == 10)
        {
            contextMenuItems.Add(rowContextMenuItems.Where(x => x.Id == "Reserve").SingleOrDefault());
        }

        if (viewModel.SelectedStatus?.Code == 6 || viewModel.SelectedStatus?.Code == 2)
        {
            contextMenuItems.Add(rowContextMenuItems.Where(x => x.Id == "Release").SingleOrDefault());
        }

        NumberContextMenu.ItemsSource = contextMenuItems;
        NumberContextMenu.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// Hooks each loaded row so that a right-click also selects the row under the pointer.
    /// </summary>
    public void numbersGrid_RowLoaded(object sender, RowLoadedEventArgs e)
    {
        GridViewRow row = e.Row as GridViewRow;
        if (row != null)
        {
            row.MouseRightButtonUp += row_MouseRightButtonUp;
        }
    }

    public void row_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
    {
        var type = sender.GetType();
        // Compares the exact runtime type name, so a type derived from GridViewRow would not be
        // selected.
        if (type.FullName == "Telerik.Windows.Controls.GridView.GridViewRow")
        {
            (sender as GridViewRow).IsSelected = true;
        }
    }
}
