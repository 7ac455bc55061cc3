/*
 * Code-behind for the event-type grid, built on WPFGridCommonControl, which receives its grid,
 * context menu, column chooser, column list and filter box before InitializeGrid runs. It casts
 * the DataContext to EventManagementTypeViewModel for layout, selection and grouping, and to
 * EventManagementViewModel for saving. Ctrl+S and grid deletions both call SaveData through the
 * latter. A deletion marks rows Deleted, removes never-saved rows at once and always cancels the
 * grid's own removal.
 */
using EventManagement.Presentations;
using System.Windows;
using System.Windows.Input;
using WpfControls;
using WpfControls.Layout;
using EventManagement.ViewModels;
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System;
using Translations;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EventManagement.Views
{
    public partial class EventManagementTypesListView : WPFGridCommonControl
    {
        private EventManagementTypeViewModel viewModel;
        private EventManagementViewModel mainViewModel;

        public EventManagementTypeViewModel ViewModel
        {
            // Both model getters cache their first successful cast; the handlers below reset the
            // viewModel field when they need a fresh read.
            get { return viewModel ?? (viewModel = DataContext as EventManagementTypeViewModel); }
        }
        public EventManagementViewModel MainViewModel
        {
            get { return mainViewModel ?? (mainViewModel = DataContext as EventManagementViewModel); }
        }

        public EventManagementTypesListView()
        {
            InitializeComponent();
            FullLayer.KeyDown += DetailsGrid_KeyDown;

            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            InitializeGrid();
        }

        private async void DetailsGrid_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The modifiers must equal Control exactly, so other combinations with S do nothing.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Control && e.Key == Key.S)
            {
                await MainViewModel.SaveData();
            }
        }


        public override void Grid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The cache is reset first because the getter would otherwise keep returning the
            // previous model.
            viewModel = DataContext as EventManagementTypeViewModel;
            if (ViewModel != null)
            {
                ViewModel.LayoutView = this;
                ViewModel.ExportView = this;
                ViewModel.TranslateView = this;
                ViewModel.ExpandView = this;

                ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null) return;

            // Items that are not MobileEventTypes are skipped, and a new list is built each time
            // so the setter's reference check always notifies.
            List<MobileEventTypes> types = new List<MobileEventTypes>();
            foreach (var item in listGrid.SelectedItems)
            {
                var type = item as MobileEventTypes;
                if (type == null) continue;
                types.Add(type);
            }
            ViewModel.SelectedEventTypes = types;
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only ExpandGroups is handled, and the model is read again from DataContext before
            // its value is used.
            if (e.PropertyName == "ExpandGroups")
            {
                viewModel = DataContext as EventManagementTypeViewModel;
                if (ViewModel == null) return;
                SetExpanded(ViewModel.ExpandGroups);
            }
        }

        private void TxtFilter_ValueChanged(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            ColumnFilter = txtFilter.Value;
            // Reassigning Filter makes the column list run Filter again with the new ColumnFilter
            // text.
            columnList.Items.Filter = Filter;
        }

        private void btnCloseColumnChooser_Click(object sender, RoutedEventArgs e)
        {
            HideColumnChooser();
        }
        private void btnSelectAllColumns_Click(object sender, RoutedEventArgs e)
        {
            foreach (var col in listGrid.Columns)
            {
                // These two columns are skipped so the select-all and unselect-all buttons never
                // toggle the state icon or the row-details column.
                if (col.UniqueName == "ObjectStateImage" || col.UniqueName == "ToggleRowDetails") continue;
                ShowColumn(col);
            }
        }
        private void btnUnselectAllColumns_Click(object sender, RoutedEventArgs e)
        {
            foreach (var col in listGrid.Columns)
            {
                if (col.UniqueName == "ObjectStateImage" || col.UniqueName == "ToggleRowDetails") continue;
                HideColumn(col);
            }
        }

        public override void InitializeRowContextMenuItems()
        {
            ObservableCollection<ContextMenuItem> rowcontextMenuItems = new ObservableCollection<ContextMenuItem>();

            // The row context menu has one entry, with the id "ShowEventType".
            ContextMenuItem tripMenuItem = new ContextMenuItem();
            tripMenuItem.Id = "ShowEventType";
            tripMenuItem.OriginalText = "Event Type";
            rowcontextMenuItems.Add(tripMenuItem);

            RowContextMenuItems = rowcontextMenuItems;
        }

        private async void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            var boxRes = MessageBox.Show(Translation.GetTranslation("Are you sure that you want to delete the event type"),
                    Translation.GetTranslation("Are you Sure?"), MessageBoxButton.YesNo, MessageBoxImage.Question);
            // Only the No answer cancels the deletion; Yes goes on to mark the rows.
            if (boxRes == MessageBoxResult.No)
            {
                e.Cancel = true;
                return;
            }

            e.Items.Cast<MobileEventTypes>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                // A row with Id 0 has no server record, so it is removed from the list and
                // SaveData never sees it. Rows that were saved before stay in the list as Deleted
                // until DeleteEventType succeeds.
                if (m.Id == 0)
                {
                    ViewModel.EventTypes.Remove(m);
                }
            });

            // The grid's own removal is always cancelled because the collection is updated through
            // SaveData instead; it is set before the await, while the grid still reads it.
            e.Cancel = true;

            // async void handler: the grid gets control back at this await, which is why e.Cancel
            // is set beforehand.
            await MainViewModel.SaveData();
        }
    }
}
