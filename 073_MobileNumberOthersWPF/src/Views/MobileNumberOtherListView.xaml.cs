/*
 * Code-behind for the editable mobile number list, built on a shared grid base class whose hooks
 * it overrides. The constructor hands its grid, context menu, column chooser and filter box to the
 * base before InitializeGrid runs. The overrides swap the employee column for a combo box, push
 * the selected rows into the view model, and add two history menu entries routed to ShowHistory.
 * Deletes only flag rows instead of letting the grid remove them.
 */
using MobileNumberOthersWPF.Presentations;
using MobileNumberOthersWPF.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Controls;
using WpfControls.Layout;
using ContextMenuItem = WpfControls.Layout.ContextMenuItem;

namespace MobileNumberOthersWPF.Views
{
    /// <summary>
    /// Interaction logic for MobileNumberOtherListView.xaml
    /// </summary>
    public partial class MobileNumberOtherListView : WPFGridCommonControl
    {
        private MobileNumberOtherListViewModel viewModel;
        public MobileNumberOtherListView()
        {
            InitializeComponent();

            //Give values to the context menu code so it can work
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            InitializeGrid();
        }

     
        public MobileNumberOtherListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as MobileNumberOtherListViewModel;
                }

                return viewModel;
            }
        }

        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            var descriptor = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

            if (e.Column.UniqueName == "EmployeeName")
            {
                // The EmployeeName column becomes a combo box that lists each row's Employees by
                // Name, writes the chosen Id into EmployeeId and still displays EmployeeName. Its
                // header and read-only flag come from the property descriptor.
                var dynamicColumn = new DynamicComboBoxColumn<MobileNumberOther, int?>(t => t.Employees, "Name", "Id", t => t.EmployeeId, false) { DataMemberBinding = new Binding("EmployeeName") };

                dynamicColumn.Header = descriptor.DisplayName;
                dynamicColumn.IsReadOnly = descriptor.IsReadOnly;

                // Selection changes are forwarded only for an editable column, and only when a
                // view model is already available as DataContext.
                if (!dynamicColumn.IsReadOnly && ViewModel != null)
                {
                    dynamicColumn.SelectionChanged += ViewModel.MobileNumberOtherChanged;
                }

                e.Column = dynamicColumn;
            }

            // The base handler runs after the swap, so it sees the replacement column.
            base.AutoGeneratingColumn(sender, e);
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            // A new list is built on each change, and items that are not MobileNumberOther are
            // skipped, so the view model receives only typed rows.
            var documents = new List<MobileNumberOther>();
            foreach (var t in listGrid.SelectedItems)
            {
                var document = t as MobileNumberOther;
                if (document == null)
                {
                    continue;
                }

                documents.Add(document);
            }

            ViewModel.SelectedMobileNumberOthers = documents;
        }

        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();

            var showHistoryMenuItem = new ContextMenuItem()
            {
                Id = "ShowHistory",
                OriginalText = "Show History"
            };

            RowContextMenuItems.Add(showHistoryMenuItem);

            var oldShowHistoryMenuItem = new ContextMenuItem()
            {
                Id = "ShowOldHistory",
                OriginalText = "Show History (Old)"
            };

            RowContextMenuItems.Add(oldShowHistoryMenuItem);
        }

        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            base.GridContextMenu_ItemClick(sender, e);

            var item = e.OriginalSource as RadMenuItem;
            var menuItem = item?.DataContext as ContextMenuItem;

            // When the source is not a menu item carrying a ContextMenuItem, the null-conditional
            // chain leaves the Id null and no case matches. False selects the current history and
            // true the old one.
            switch (menuItem?.Id)
            {
                case "ShowHistory":
                    ViewModel.ShowHistory(false);
                    break;
                case "ShowOldHistory":
                    ViewModel.ShowHistory(true);
                    break;
            }

        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            var selectedItems = e.Items.Cast<MobileNumberOther>().ToList();
            selectedItems.ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                // Rows with Id 0 are removed from the collection outright, while the others stay
                // listed and flagged. Deleting rows with Ids 0 and 7 drops the first and keeps the
                // second marked Deleted.
                if (m.Id == 0)
                {
                    ViewModel.MobileNumberOthers.Remove(m);
                }
            });

            // Cancelling stops the grid from removing the rows itself, which leaves removal to the
            // step above.
            e.Cancel = true;
        }
    }
}
