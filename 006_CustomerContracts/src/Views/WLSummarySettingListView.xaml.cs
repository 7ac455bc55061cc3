/*
 * Code-behind for a list grid of WLSummarySetting items, built on the shared grid base control. It
 * wires its XAML parts into the base class, pushes the grid selection to the view model as typed
 * settings, and follows the view model's ExpandGroups flag. On load it sorts the column chooser,
 * applies a pending layout once and tells the view model the view is ready. Deletes in the grid
 * mark items as Deleted instead of removing them.
 */
using CustomerContracts.Layout;
using CustomerContracts.Model;
using CustomerContracts.ViewModels;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;

namespace CustomerContracts.Views
{
    /// <summary>
    /// Interaction logic for WLSummarySettingListView.xaml
    /// </summary>
    public partial class WLSummarySettingListView : WPFGridCommonControl
    {
        /// <summary>
        /// Cached view model, filled from DataContext on the first access that finds one.
        /// </summary>
        private WLSummarySettingListViewModel viewModel;

        public WLSummarySettingListView()
        {
            InitializeComponent();

            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            TxtFilter = txtFilter;
            InitializeGrid();
        }

        public WLSummarySettingListViewModel ViewModel
        {
            // The ??= keeps retrying while DataContext is not this view model type. Once a view
            // model is cached, a later DataContext change is not picked up.
            get { return viewModel ??= DataContext as WLSummarySettingListViewModel; }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            // Items that are not WLSummarySetting are skipped. An empty selection gives the view
            // model an empty list, never null.
            var settings = new List<WLSummarySetting>();
            foreach (var item in listGrid.SelectedItems)
            {
                if (item is not WLSummarySetting setting)
                {
                    continue;
                }

                settings.Add(setting);
            }
            ViewModel.SelectedSettings = settings;
        }

        public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ExpandGroups changes are handled; they expand or collapse the grid groups
            // through SetExpanded.
            if (e.PropertyName == "ExpandGroups")
            {
                if (ViewModel == null)
                {
                    return;
                }

                SetExpanded(ViewModel.ExpandGroups);
            }
        }

        /// <summary>
        /// Handles when it has finished loading, perfect place to load layout settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            base.Grid_Loaded(sender, e);
            // Keeps the column chooser list in ascending header order.
            columnList.Items.SortDescriptions.Add(new SortDescription(nameof(RadGridViewColumnModel.Header),
                ListSortDirection.Ascending));

            if (Layout != null)
            {
                SetLayout(Layout);
                // Cleared after use so that a later Loaded event does not apply the same layout
                // again.
                Layout = null;
            }

            /* If no columns are visible, the column chooser is shown
             * so that columns can be picked */
            if (!AnyVisibleColumns()) ColumnChooser.Visibility = Visibility.Visible;

            ViewModel.ViewLoaded();
        }

        private void OnDeletingChangeObjectState(object? sender, GridViewDeletingEventArgs e)
        {
            // Flags every item being deleted as Deleted and cancels the grid's own removal, so the
            // items stay in the source marked for deletion.
            e.Items.Cast<WLSummarySetting>().ToList().ForEach(m => m.ObjectState = ObjectState.Deleted);
            e.Cancel = true;
        }
    }
}
