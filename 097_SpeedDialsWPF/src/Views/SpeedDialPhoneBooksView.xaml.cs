/*
 * Code-behind for the SpeedDialPhoneBook grid, built on WPFGridCommonControl. It passes its named
 * grid parts to the base class and reports the selected phone books to
 * SpeedDialPhoneBooksViewModel. It also adds a Show History row menu entry that calls the view
 * model, and turns grid deletes into Deleted flags, removing only rows whose Id is 0 from
 * PhoneBooks.
 */
using Caliburn.Micro;
using CommonDTO;
using SpeedDialsWPF.Presentations;
using SpeedDialsWPF.ViewModels;
using SpeedDialsWPF.Views.Dialogs;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Controls;
using WpfControls.Layout;

namespace SpeedDialsWPF.Views
{
    public partial class SpeedDialPhoneBooksView : WPFGridCommonControl
    {
        private SpeedDialPhoneBooksViewModel viewModel;
        public SpeedDialPhoneBooksView()
        {
            // The named controls are assigned before InitializeGrid, so the base setup runs with
            // them in place.
            InitializeComponent();
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            
            InitializeGrid();
        }

        /// <summary>
        /// Resolved from DataContext on first use and then cached. The property returns null until
        /// a matching DataContext exists, and it ignores later DataContext changes.
        /// </summary>
        public SpeedDialPhoneBooksViewModel? ViewModel
        {
            get
            {
                if (viewModel is null)
                {
                    viewModel = DataContext as SpeedDialPhoneBooksViewModel;
                }

                return viewModel;
            }
        }

        /// <summary>
        /// Rebuilds SelectedPhoneBooks as a new list on each selection change, dropping any
        /// selected entry that is not a SpeedDialPhoneBook.
        /// </summary>
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs? e)
        {
            if (ViewModel == null) return;
            List<SpeedDialPhoneBook> selectedItems = new List<SpeedDialPhoneBook>();
            foreach (var item in listGrid.SelectedItems)
            {
                if (item is not SpeedDialPhoneBook i) continue;
                selectedItems.Add(i);
            }

            ViewModel.SelectedPhoneBooks = selectedItems;
        }

        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();

            RowContextMenuItems.Add(new ContextMenuItem
            {
                Id = "ShowHistory",
                OriginalText = "Show History"
            });
        }

        /// <summary>
        /// Base menu items are handled first. Here, only the ShowHistory id leads to an action.
        /// </summary>
        public override void GridContextMenu_ItemClick(object? sender, RadRoutedEventArgs e)
        {
            base.GridContextMenu_ItemClick(sender, e);

            var item = (e.OriginalSource as RadMenuItem)?.DataContext as ContextMenuItem;

            switch (item.Id)
            {
                case "ShowHistory":
                    ViewModel.ShowHistory();
                    break;
            }
        }


        /// <summary>
        /// Every deleted row gets ObjectState.Deleted, and rows with Id 0 are also taken out of
        /// PhoneBooks, working over a ToList copy of the items. Cancel keeps the grid from removing
        /// rows, so rows with a nonzero Id remain visible with the Deleted state.
        /// </summary>
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            e.Items.Cast<SpeedDialPhoneBook>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;

                if(m.Id == 0)
                {
                    ViewModel.PhoneBooks.Remove(m);
                }
            });
            e.Cancel = true;
        }
    }
}
