/*
 * Code-behind for an editable grid of SpeedDialPhoneBookExtension rows, built on
 * WPFGridCommonControl. The constructor hands the named grid, context menu, column chooser and
 * filter box to the base class, and the overrides then feed the view model. Selection changes
 * become SelectedExtensions, the phone book and SIP extension columns become combo box columns
 * wired to view model handlers, and a Show History menu entry calls ShowHistory. Grid deletes
 * become state changes on the rows rather than removals, except for rows with Id 0.
 */
using Caliburn.Micro;
using CommonDTO;
using SpeedDialsWPF.Presentations;
using SpeedDialsWPF.ViewModels;
using SpeedDialsWPF.Views.Dialogs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Controls;
using WpfControls.Layout;

namespace SpeedDialsWPF.Views
{
    public partial class SpeedDialPhoneBookExtensionListView : WPFGridCommonControl
    {
        private SpeedDialPhoneBookExtensionListViewModel viewModel;
        public SpeedDialPhoneBookExtensionListView()
        {
            // The base-class properties are set before InitializeGrid, so that call runs with the
            // grid, menu, chooser and filter box already assigned.
            InitializeComponent();
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            
            InitializeGrid();
        }

        /// <summary>
        /// Casts DataContext lazily and keeps the first non-null result. After that, a changed
        /// DataContext is not picked up; before a matching DataContext is set, the property returns
        /// null.
        /// </summary>
        public SpeedDialPhoneBookExtensionListViewModel? ViewModel
        {
            get
            {
                if (viewModel is null)
                {
                    viewModel = DataContext as SpeedDialPhoneBookExtensionListViewModel;
                }

                return viewModel;
            }
        }

        /// <summary>
        /// Builds a fresh list from the grid's SelectedItems on every change, skipping any entry
        /// that is not a SpeedDialPhoneBookExtension, and hands the list to the view model. Without
        /// a view model, nothing happens.
        /// </summary>
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs? e)
        {
            if (ViewModel == null) return;
            List<SpeedDialPhoneBookExtension> selectedItems = new List<SpeedDialPhoneBookExtension>();
            foreach (var item in listGrid.SelectedItems)
            {
                if (item is not SpeedDialPhoneBookExtension i) continue;
                selectedItems.Add(i);
            }

            ViewModel.SelectedExtensions = selectedItems;
        }

        /// <summary>
        /// Swaps two generated columns for DynamicComboBoxColumn instances. The phone book column
        /// lists each row's PhoneBooks, shows Name and stores Id into SpeedDialPhoneBookId. The SIP
        /// column lists SIPExtensions, shows Extension and stores Id into SIPExtensionId. The
        /// header and read-only flag come from the property descriptor, and the display binding
        /// stays on the name property. Every column, replaced or not, then goes to the base
        /// handler.
        /// </summary>
        public override void AutoGeneratingColumn(object? sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            PropertyDescriptor desc = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            if (e.Column.UniqueName == "SpeedDialPhoneBookName")
            {
                var column = new DynamicComboBoxColumn<SpeedDialPhoneBookExtension, int>(m => m.PhoneBooks, "Name", "Id", m => m.SpeedDialPhoneBookId, true);
                column.DataMemberBinding = new Binding("SpeedDialPhoneBookName");
                column.Header = desc.DisplayName;
                column.IsReadOnly = desc.IsReadOnly;
                // The selection handler is attached only to an editable column, and only when a
                // view model exists at the time the column is generated.
                if (!column.IsReadOnly && ViewModel is not null)
                {
                    column.SelectionChanged += ViewModel.SpeedDialExtensionPhoneBookChanged;
                }
                e.Column = column;
            }

            if (e.Column.UniqueName == "SIPExtensionName")
            {
                var column = new DynamicComboBoxColumn<SpeedDialPhoneBookExtension, int>(m => m.SIPExtensions, "Extension", "Id", m => m.SIPExtensionId, false);
                column.DataMemberBinding = new Binding("SIPExtensionName");
                column.Header = desc.DisplayName;
                column.IsReadOnly = desc.IsReadOnly;
                if (!column.IsReadOnly && ViewModel is not null)
                {
                    column.SelectionChanged += ViewModel.SpeedDialExtensionSIPExtensionChanged;
                }
                e.Column = column;
            }

            base.AutoGeneratingColumn(sender, e);
        }

        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();

            // Appended after the base class entries, so Show History appears last in the row menu.
            RowContextMenuItems.Add(new ContextMenuItem
            {
                Id = "ShowHistory",
                OriginalText = "Show History"
            });
        }

        public override void GridContextMenu_ItemClick(object? sender, RadRoutedEventArgs e)
        {
            // The base handler runs first for its own items; this override handles only the
            // ShowHistory id.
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
        /// Each row is flagged Deleted, and a row whose Id is 0 is also removed from Extensions.
        /// ToList materializes the items before any removal takes place. Cancel stops the grid from
        /// removing the rows itself, so rows with a nonzero Id stay in the list marked Deleted.
        /// </summary>
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            e.Items.Cast<SpeedDialPhoneBookExtension>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;

                if(m.Id == 0)
                {
                    ViewModel.Extensions.Remove(m);
                }
            });
            e.Cancel = true;
        }
    }
}
