/*
 * Code-behind for the customer grid. It wires XAML controls into the base grid control and copies
 * selected Customer rows into the view model. It also rebuilds the row context menu each time the
 * menu opens and routes clicks on those items to view model actions. Grid deletion is redirected
 * to the view model's DeleteCustomer, and the grid's own removal is cancelled.
 */
using VelroRa.Presentations;
using VelroRa.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Layout;

namespace VelroRa.Views
{
    public partial class CustomerListView : WPFGridCommonControl
    {
        private CustomerListViewModel viewModel;

        public CustomerListView()
        {
            InitializeComponent();

            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            InitializeGrid();
        }

        public CustomerListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as CustomerListViewModel;
                }
                return viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            // The list is rebuilt on every selection change. Non-Customer items are skipped, so no
            // selection yields an empty list.
            List<Customer> selectedList = new List<Customer>();

            foreach (var item in listGrid.SelectedItems)
            {
                if (!(item is Customer))
                {
                    continue;
                }

                selectedList.Add((Customer)item);
            }

            ViewModel.SelectedCustomers = selectedList;
        }

        public override void GridContextMenu_Opening(object sender, RadRoutedEventArgs e)
        {
            base.GridContextMenu_Opening(sender, e);

            var row = ClickedRow;

            // Without a clicked row or a selected customer, the menu stays as the base handler
            // left it.
            if (row == null || ViewModel.SelectedCustomer == null)
            {
                return;
            }

            // Exactly one of Close and Open is offered, chosen by whether Closed has a value.
            bool showCloseCustomerMenu = !ViewModel.SelectedCustomer.Closed.HasValue;
            bool showOpenCustomerMenu = ViewModel.SelectedCustomer.Closed.HasValue;

            // Of the existing row items, only CopyColumn is kept. For a customer whose Closed is
            // null, the menu becomes CopyColumn, Update Customer, Close Customer, Delete Customer.
            // With a Closed value, Open Customer replaces Close Customer.
            var list = RowContextMenuItems.Where(x => x.Id == "CopyColumn").ToList();

            list.Add(new ContextMenuItem { Id = "UpdateCustomer", OriginalText = "Update Customer" });

            if (showCloseCustomerMenu)
            {
                list.Add(new ContextMenuItem { Id = "CloseCustomer", OriginalText = "Close Customer" });
            }

            if (showOpenCustomerMenu)
            {
                list.Add(new ContextMenuItem { Id = "OpenCustomer", OriginalText = "Open Customer" });
            }

            list.Add(new ContextMenuItem { Id = "DeleteCustomer", OriginalText = "Delete Customer" });

            RowContextMenuItems = new ObservableCollection<ContextMenuItem>(list);
        }

        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            base.GridContextMenu_ItemClick(sender, e);

            RoutedEventArgs originalSource = (RoutedEventArgs)e;
            RadMenuItem item = originalSource.OriginalSource as RadMenuItem;
            ContextMenuItem customer = item.DataContext as ContextMenuItem;

            // Ids not listed here, such as CopyColumn, are left to the base handler called above.
            switch (customer.Id)
            {
                case "UpdateCustomer":
                    ViewModel.UpdateCustomer();
                    break;
                case "CloseCustomer":
                    ViewModel.CloseCustomer();
                    break;
                case "OpenCustomer":
                    ViewModel.OpenCustomer();
                    break;
                case "DeleteCustomer":
                    ViewModel.DeleteCustomer();
                    break;
            }

        }
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            ViewModel.DeleteCustomer();

            // Cancelling keeps the grid from removing rows on its own; what happens to the
            // customer is left to DeleteCustomer.
            e.Cancel = true;
        }
    }
}
