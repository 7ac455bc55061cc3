/*
 * Grid list of financing partners built on a shared grid base. The constructor hands this view's
 * XAML controls to the base properties and then initialises the grid. Selection changes copy the
 * selected rows into the view model. A "ShowHistory" row menu item is added and dispatched from
 * the click handler. Grid deletes are intercepted and turned into state changes on the rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using CustomerContracts.Model;
using CustomerContracts.ViewModels;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations.WPF;
using WpfControls;
using WpfControls.Layout;

namespace CustomerContracts.Views
{
    public partial class FinancingPartnerListView : WPFGridCommonControl
    {
        private FinancingPartnerListViewModel viewModel;

        public FinancingPartnerListView()
        {
            InitializeComponent();
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            // Called last, once the base properties point at this view's controls.
            InitializeGrid();
        }

        public FinancingPartnerListViewModel ViewModel
        {
            get { return viewModel ?? (viewModel = DataContext as FinancingPartnerListViewModel); }
        }

        public override void Grid_SelectedCellsChanged(object sender, global::Telerik.Windows.Controls.GridView.GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            // A fresh list is built each time, and items that are not FinancingPartner are
            // skipped; an empty selection yields an empty list, not null.
            var selectedFinancingPartners = new List<FinancingPartner>();
            foreach (object selectedItem in listGrid.SelectedItems)
            {
                var dataRow = selectedItem as FinancingPartner;
                if (dataRow == null)
                {
                    continue;
                }

                selectedFinancingPartners.Add(dataRow);
            }

            ViewModel.SelectedFinancingPartners = selectedFinancingPartners;
        }

        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();
            // Its Id must match the case label in GridContextMenu_ItemClick.
            RowContextMenuItems.Add(new ContextMenuItem { Id = "ShowHistory", OriginalText = "Show History" });
        }

        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            // The base handles its own menu items first; ids not matched below are ignored here.
            base.GridContextMenu_ItemClick(sender, e);
            var menuItem = (e.OriginalSource as RadMenuItem).DataContext as ContextMenuItem;


            switch (menuItem.Id)
            {
                case "ShowHistory":
                    ViewModel.ShowHistory();
                    break;
            }
        }

        private void OnDeletingChangeObjectState(object sender, global::Telerik.Windows.Controls.GridViewDeletingEventArgs e)
        {
            // Cast throws if any deleted item is not a FinancingPartner; ToList takes a snapshot,
            // so removing from FinancingPartners inside the loop does not disturb enumeration.
            e.Items
                .Cast<FinancingPartner>()
                .ToList()
                .ForEach(m =>
                {
                    m.ObjectState = ObjectState.Deleted;
                    // Rows with Id 0 are removed from the collection outright; other rows stay in
                    // it, flagged Deleted.
                    if (m.Id == 0)
                    {
                        ViewModel.FinancingPartners.Remove(m);
                    }
                });
            // Cancelling stops the grid from removing rows itself, so deletion is expressed only
            // through ObjectState and the removal above.
            e.Cancel = true;
        }
    }
}
