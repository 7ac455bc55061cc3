/*
 * Wires the main set-variable list grid into the WPFGridCommonControl base and mirrors the grid's
 * selection into the view model. It also supplies a row context menu whose Show History and Delete
 * entries call into the view model. Opening the menu on a row that is not being edited first
 * selects that row and makes it current, so the commands act on the row under the mouse.
 */
using SetVariables.Interfaces;
using SetVariables.Presentations;
using SetVariables.ViewModels;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using WpfControls;
using WpfControls.Layout;
using Authentication;
using Translations;

namespace SetVariables.Views
{
    /// <summary>
    /// Interaction logic for SetVariableListView.xaml
    /// </summary>
    public partial class SetVariableListView : WPFGridCommonControl
    {
        private SetVariableListViewModel viewModel;
        public SetVariableListViewModel ViewModel
        {
            get
            {
                // ??= keeps the first non-null view model found, so a later DataContext change is
                // not picked up once one is cached.
                viewModel ??= this.DataContext as SetVariableListViewModel;
                return viewModel;
            }
        }

        public SetVariableListView()
        {
            InitializeComponent();
            this.ContextMenus = GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = txtFilter;
            InitializeGrid();
        }
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;
            // The selection list is rebuilt from scratch on every change; the foreach casts each
            // selected item to SetVariableModel and skips nulls.
            List<SetVariableModel> items = new();
            var selectedItems = GridView.SelectedItems;

            foreach (SetVariableModel item in selectedItems)
            {
                var set = item;
                if (set != null)
                    items.Add(item: set);
            }

            // A new list instance is assigned each time rather than the existing one being
            // changed.
            ViewModel.SelectedSetVariables = items;
        }
        private async void ListGrid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            // This uses the field rather than the ViewModel property, so it depends on the
            // property having filled the field earlier.
            await this.viewModel.DeleteRow();
        }

        public override void InitializeRowContextMenuItems()
        {
            // The Ids "ShowHistory" and "Delete" must match the cases in
            // GridContextMenu_ItemClick; only the visible text is translated.
            var items = new ObservableCollection<ContextMenuItem>();
            var rowItem = new ContextMenuItem
            {
                Id = "ShowHistory",
                OriginalText = Translation.GetTranslation("Show History")
            };
            items.Add(rowItem);
            ContextMenuItem newRowItem = new ContextMenuItem { Id = "Delete", OriginalText = Translation.GetTranslation("Delete row") };
            items.Add(newRowItem);
            RowContextMenuItems = items;
        }
        public override void GridContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            base.GridContextMenu_Opened(sender, e);

            var contextMenu = (RadContextMenu)sender;
            var gridRow = contextMenu.GetClickedElement<GridViewRow>();
            if (gridRow != null)
            {
                // A row in edit mode keeps its current selection state.
                if (!gridRow.IsInEditMode)
                {
                    gridRow.IsSelected = gridRow.IsCurrent = true;
                }
            }
        }

        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            // The clicked entry is found through the RadMenuItem's DataContext, which holds the
            // ContextMenuItem built in InitializeRowContextMenuItems.
            var menuItem = ((e.OriginalSource as RadMenuItem).DataContext as ContextMenuItem);

            switch (menuItem.Id)
            {
                case "Delete":
                    // Here the task returned by DeleteRow is not awaited, unlike in
                    // ListGrid_Deleting.
                    ViewModel.DeleteRow();
                    break;
                case "ShowHistory":
                    // History is shown only when the menu was opened over a row.
                    if (this.ClickedRow != null)
                    {
                        ViewModel.ShowHistory();
                    }
                    break;
                default:
                    // Any other id, such as an entry added by the base class, goes to the base
                    // handler.
                    base.GridContextMenu_ItemClick(sender, e);
                    break;
            }
        }

    }
}
