/*
 * Code-behind for the grid that lists WLWebsiteConfigValue rows, built on the shared
 * WPFGridCommonControl base. The constructor points the base class at this view's named controls
 * before grid set-up. Grid events are then passed on to the view model: the current row selection,
 * config changes from the combo box column, and the Duplicate context menu command. Deleting rows
 * marks them as deleted. Only rows that were never saved are removed from the view model's
 * collection.
 */
using System.Collections.Generic;
using System.Linq;
using WhitelabelsWPF.Presentations;
using WhitelabelsWPF.ViewModels;
using WpfControls.Controls;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WhitelabelService.Contracts.DTOs;
using WpfControls.Layout;
using System.Windows.Data;
using WpfControls.Converters;
using System.ComponentModel;
using Telerik.Windows.Controls;

namespace WhitelabelsWPF.Views
{
    /// <summary>
    /// Interaction logic for WLWebsiteConfigValueListView.xaml
    /// </summary>
    public partial class WLWebsiteConfigValueListView : WpfControls.WPFGridCommonControl
    {
        private WLWebsiteConfigValueListViewModel viewModel;

        public WLWebsiteConfigValueListView()
        {
            InitializeComponent();

            // These controls are assigned before InitializeGrid, so the base set-up works on this
            // view's controls.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            InitializeGrid();
        }

        public WLWebsiteConfigValueListViewModel ViewModel => viewModel ?? (viewModel = DataContext as WLWebsiteConfigValueListViewModel);

        public override void Grid_SelectedCellsChanged(object sender, Telerik.Windows.Controls.GridView.GridViewSelectedCellsChangedEventArgs e)
        {
            // Until a view model is available, selection changes are ignored.
            if (ViewModel == null) return;

            // A new list is built on each change and replaces the view model's selection. Items
            // that are not WLWebsiteConfigValue are skipped.
            var selectedConfigValues = new List<WLWebsiteConfigValue>();

            foreach (var item in listGrid.SelectedItems)
            {
                var configValue = item as WLWebsiteConfigValue;
                if (configValue == null) continue;

                selectedConfigValues.Add(configValue);
            }

            ViewModel.SelectedConfigValues = selectedConfigValues;
        }

        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            var prop = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

            // Only the config name column gets a combo box, built from GetConfigs, the member
            // names Subdomain and Id, and the WLWebsiteConfigId selector. Every other column keeps
            // the default column.
            if (e.Column.UniqueName == "WLWebsiteConfigName")
            {
                var templatedColumn = new DynamicComboBoxColumn<WLWebsiteConfigValue, int>(
                    GetConfigs,
                    "Subdomain",
                    "Id",
                    m => m.WLWebsiteConfigId,
                    false
                )
                {
                    DataMemberBinding = new Binding("WLWebsiteConfigName"),
                    Header = prop.DisplayName,
                    IsReadOnly = prop.IsReadOnly,
                };

                // The view model hears combo changes only on an editable column, and only if it
                // exists when columns are generated.
                if (!templatedColumn.IsReadOnly && ViewModel != null)
                {
                    templatedColumn.SelectionChanged += ViewModel.WLConfigSelectionChanged;
                }

                e.Column = templatedColumn;
            }

            // The base call runs after the swap, so it handles the combo column that replaces the
            // default one.
            base.AutoGeneratingColumn(sender, e);
        }

        public override void SetExpanded(bool isExpanded)
        {
            if (isExpanded)
            {
                GridView.ExpandAllGroups();
            }
            else
            {
                // Collapsing also closes hierarchy rows, but expanding opens groups only.
                GridView.CollapseAllGroups();
                GridView.CollapseAllHierarchyItems();
            }
        }

        void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // For example, deleting rows with Id 0 and Id 5 removes the first from ConfigValues.
            // The second stays in the collection with state Deleted.
            e.Items.Cast<WLWebsiteConfigValue>().ToList().ForEach(m => {
                m.ObjectState = ObjectState.Deleted;

                if (m.Id == 0)
                {
                    ViewModel.ConfigValues.Remove(m);
                }
            });
            // Cancelling keeps the grid from removing the rows itself, so only the changes above
            // take effect.
            e.Cancel = true;
        }

        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();
            RowContextMenuItems.Add(new ContextMenuItem() { Id = "DuplicateRows", OriginalText = "Duplicate" });            
        }

        public override void GridContextMenu_ItemClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // The base handler runs first, then this view handles its own menu ids.
            base.GridContextMenu_ItemClick(sender, e);

            var dataContext = (e.OriginalSource as RadMenuItem).DataContext;

            // Clicks whose data context is not a ContextMenuItem are ignored.
            if (!(dataContext is ContextMenuItem contextMenuItem)) return;

            switch (contextMenuItem.Id)
            {
                case "DuplicateRows":
                    ViewModel.DuplicateRows();
                    break;
            }
        }

        /// <summary>
        /// The list is read from the view model each time the combo column asks for it.
        /// </summary>
        private List<WLWebsiteConfigSimpleDTO> GetConfigs() => ViewModel.WLConfigs;
    }
}
