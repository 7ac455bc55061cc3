using Caliburn.Micro;
using CommonDTO;
using elbeLix;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows;
using Telerik.Windows.Controls;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
using Telerik.Windows.Controls.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeView;
using Telerik.Windows.Data;
using TaskSystem.ViewModels;
using TaskSystem.Presentation;
using WpfControls;
using WpfControls.Layout;
using Microsoft.Extensions.Localization;
using Translations.WPF;
using System.ComponentModel;

namespace TaskSystem.Views
{
    /// <summary>
    /// Interaction logic for TaskListView.xaml
    /// </summary>
    public partial class TaskListView : WPFGridCommonControl
    {
        /// <summary>
        /// Cache filled by the ViewModel getter the first time the DataContext is a
        /// TaskListViewModel.
        /// </summary>
        private TaskListViewModel viewModel;

        public TaskListView()
        {
            InitializeComponent();
            // Hands the XAML controls to the base class before InitializeGrid runs.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            InitializeGrid();

            GroupSortDirections.Add("EmployeeName", ListSortDirection.Ascending);

            // GridView_DataLoaded later finds this column by the UniqueName "ToggleRowDetails".
            GridView.Columns.Add(new GridViewToggleRowDetailsColumn
            {
                UniqueName = "ToggleRowDetails"
            });

            ColumnsNotHidden.Add("AttachmentImage");
        }

        public TaskListViewModel ViewModel
        {
            get
            {
                // If the DataContext is not a TaskListViewModel, the cache stays null and the cast
                // is tried again on the next read.
                if (viewModel == null)
                    viewModel = this.DataContext as TaskListViewModel;
                return viewModel;
            }
        }

        /// <summary>
        /// WloperatorId values for which the "Copy task link" menu item is kept.
        /// GridContextMenu_Opened checks against this list.
        /// </summary>
        List<int> taskLinkWLs = new() { 1, 71 };


        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;

            // Items that are not TaskLineSimple are skipped. An empty selection gives an empty
            // list, not null.
            List<TaskLineSimple> selectedTasks = new List<TaskLineSimple>();

            foreach(var item in listGrid.SelectedItems)
            {
                TaskLineSimple taskLine = item as TaskLineSimple;

                if (taskLine == null)
                    continue;

                selectedTasks.Add(taskLine);
            }

            ViewModel.SelectedTasks = selectedTasks;
        }

        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Move column with image to front
            GridViewColumn c = GridView.Columns["AttachmentImage"];
            if (c != null)
            {
                // Moves the image column to display index 0, then freezes the first two display
                // columns.
                GridView.ReorderColumns(c.DisplayIndex, 0);
                GridView.LeftFrozenColumnCount = 2;
                GridView.FrozenColumnsSplitterVisibility = Visibility.Visible;
            }

            base.Grid_Loaded(sender, e);
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Cancels every delete request that reaches this handler, so no row is removed this
            // way.
            e.Cancel = true;
            return;
        }

        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            if (e.Column.UniqueName == "AttachmentImage")
            {
                // The image column has a fixed width of 26, no stretch, and an empty header. It
                // cannot be reordered, filtered or resized. The base hook then gets this
                // replacement column.
                GridViewImageColumn c = new GridViewImageColumn()
                {
                    DataMemberBinding = new Binding() { Path = new PropertyPath("AttachmentImage") },
                    ImageStretch = System.Windows.Media.Stretch.None,
                    Header = "",
                    IsReorderable = false,
                    IsFilterable = false,
                    Width = 26,
                    IsResizable = false
                };
            e.Column = c;
            }

            base.AutoGeneratingColumn(sender, e);
        }

        

        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();

            // These four items are added after the base items. Their Ids are the keys matched in
            // GridContextMenu_ItemClick.
            RowContextMenuItems.Add(new WpfControls.Layout.ContextMenuItem() { Id = "ChangeCustomer", OriginalText = "Change customer" });
            RowContextMenuItems.Add(new WpfControls.Layout.ContextMenuItem() { Id = "History", OriginalText = "View History" });
            RowContextMenuItems.Add(new WpfControls.Layout.ContextMenuItem() { Id = "TaskLink", OriginalText = "Copy task link" });
            RowContextMenuItems.Add(new WpfControls.Layout.ContextMenuItem() { Id = "GroupUpdate", OriginalText = "Task Group Update" });
        }

        public override void GridContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // The TaskLink item is removed only when no header was clicked and the operator id is
            // not in taskLinkWLs. Nothing here puts it back afterwards.
            if(ClickedHeader == null && RowContextMenuItems.Any(x => x.Id == "TaskLink") && !taskLinkWLs.Contains(viewModel.WloperatorId))
            {
                var contextMenu = RowContextMenuItems.Where(x => x.Id == "TaskLink").FirstOrDefault();
                RowContextMenuItems.Remove(contextMenu);
            }

            base.GridContextMenu_Opened(sender, e);
        }

        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            base.GridContextMenu_ItemClick(sender, e);

            // The clicked RadMenuItem's DataContext is the ContextMenuItem. The base handler has
            // already run, and Ids other than these four do nothing here.
            WpfControls.Layout.ContextMenuItem tag = (((e.OriginalSource as RadMenuItem)).DataContext as WpfControls.Layout.ContextMenuItem);
            switch (tag.Id)
            {
                case "TaskLink":
                    ViewModel.CopyTaskLink();
                    break;
                case "GroupUpdate":
                    ViewModel.ShowGroupUpdate();
                    break;
                case "ChangeCustomer":
                    ViewModel.ChangeCustomer();
                    break;
                case "History":
                    ViewModel.ShowHistory();
                    break;
            }
        }

        public override void GridView_DataLoaded(object sender, EventArgs e)
        {

            GridViewColumn t = GridView.Columns["ToggleRowDetails"];
            if (t != null)
            {
                // When ShowComments is false the toggle column is hidden. Otherwise it moves to
                // the front with no filter, an empty header and a width of 26.
                if (!ViewModel.ShowComments)
                    HideColumn(t);
                else
                {
                    GridView.ReorderColumns(t.DisplayIndex, 0);
                    t.IsFilterable = false;
                    t.Header = "";
                    t.Width = 26;
                }
            }

        }

        public override void SetExpanded(bool isExpanded)
        {
            // Expanding opens only the groups, while collapsing also closes the hierarchy items.
            if(isExpanded)
                GridView.ExpandAllGroups();
            else
            {
                GridView.CollapseAllGroups();
                GridView.CollapseAllHierarchyItems();
            }
        }

        private async void listGrid_LoadingRowDetails(object sender, GridViewRowDetailsEventArgs e)
        {
            // Comments are loaded for the row whose details are opening. If the row is not a
            // TaskLineSimple, null is passed on.
            TaskLineSimple row = e.Row.DataContext as TaskLineSimple;
            await ViewModel.LoadComments(row);
        }
    }
}
