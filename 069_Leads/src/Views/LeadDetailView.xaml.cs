/*
 * Code-behind for a detail view with three grids: the main list, master data lines and result data
 * lines, each with its own context menu. All three menus share the same Opening, Opened and
 * ItemClick handlers. Opening records which menu fired and maps its name to a grid. That shared
 * state (selectedContextMenu, selectedGrid) is what the later Opened, grouping, hiding and history
 * actions rely on. History requests go to one of three view model methods, chosen by the menu's
 * name.
 */
namespace Leads.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Caliburn.Micro;
    using Leads.ViewModels;
    using Presentation = Leads.Presentation;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.FieldList;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;
    using Translations;
    using WpfControls.Layout;

    public partial class LeadDetailView : WpfControls.WPFGridCommonControl
    {
        /// <summary>
        /// The menu that last raised Opening. Opened, the SelectedClicked* properties and
        /// ShowHistory all read it, so Opening must run first.
        /// </summary>
        private RadContextMenu selectedContextMenu;
        /// <summary>
        /// The grid that grouping applies to. It is set in SetSelectedGrid and keeps its previous
        /// value when the menu name is unknown.
        /// </summary>
        private RadGridView selectedGrid;

        public LeadDetailView()
        {
            this.InitializeComponent();
            this.GridView = this.listGrid;
            this.ColumnChooser = this.containerColumnChooser;
            this.ContextMenus = this.GridContextMenu;
            this.MainGrid = this.gridMain;
            this.InitializeGrid();

            // The two extra grids get the same copy handler and menu handlers, so one set of
            // handlers serves all three menus; the menu's Name tells them apart later.
            this.gridMastdataLines.CopyingCellClipboardContent += this.CopyingCellClipboardContent;
            this.GridMasterDataContextMenu.Opened += new RoutedEventHandler(this.GridContextMenu_Opened);
            this.GridMasterDataContextMenu.Opening += new RadRoutedEventHandler(this.GridContextMenu_Opening);
            this.GridMasterDataContextMenu.ItemClick += new RadRoutedEventHandler(this.GridContextMenu_ItemClick);

            this.gridResultdataLines.CopyingCellClipboardContent += this.CopyingCellClipboardContent;
            this.GridResultDataContextMenu.Opened += new RoutedEventHandler(this.GridContextMenu_Opened);
            this.GridResultDataContextMenu.Opening += new RadRoutedEventHandler(this.GridContextMenu_Opening);
            this.GridResultDataContextMenu.ItemClick += new RadRoutedEventHandler(this.GridContextMenu_ItemClick);
        }

        /// <summary>
        /// Unlike the list views, this is not cached: DataContext is cast on every read, so it
        /// follows DataContext changes.
        /// </summary>
        public new LeadDetailViewModel ViewModel => this.DataContext as LeadDetailViewModel;

        // GridViewHeaderCell of column which header is clicked - opened context menu on column header
        public GridViewHeaderCell SelectedClickedHeader => this.selectedContextMenu?.GetClickedElement<GridViewHeaderCell>();

        // GridViewCell of cell where user clicked to show context menu - opened context menu on table cell
        public GridViewCell SelectedClickedCell => this.selectedContextMenu?.GetClickedElement<GridViewCell>();

        // GridViewRow of row where user clicked to show context menu - opened context menu on table row
        public GridViewRow SelectedClickedRow => this.selectedContextMenu?.GetClickedElement<GridViewRow>();

        /// <summary>
        /// When sender is not a RadContextMenu, selectedContextMenu becomes null and the event is
        /// marked handled.
        /// </summary>
        public override void GridContextMenu_Opening(object sender, RadRoutedEventArgs e)
        {
            this.selectedContextMenu = sender as RadContextMenu;
            if (this.selectedContextMenu == null)
            {
                e.Handled = true;
                return;
            }

            this.SetSelectedGrid();

            // Opening on something that is neither a header, a cell nor a row marks the event
            // handled. Each check resolves the clicked element through the menu just recorded.
            if (this.SelectedClickedHeader == null && this.SelectedClickedCell == null && this.SelectedClickedRow == null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Maps the menu's XAML name to its grid; a name matching none of the three cases leaves
        /// selectedGrid unchanged.
        /// </summary>
        private void SetSelectedGrid()
        {
            if (this.selectedContextMenu == null) return;
            switch (this.selectedContextMenu.Name)
            {
                case "GridMasterDataContextMenu":
                    this.selectedGrid = this.gridMastdataLines;
                    break;
                case "GridContextMenu":
                    this.selectedGrid = this.listGrid;
                    break;
                case "GridResultDataContextMenu":
                    this.selectedGrid = this.gridResultdataLines;
                    break;
            }
        }

        /// <summary>
        /// A header click takes precedence over a cell or row click. The header items are rebuilt
        /// on every open, so "Column selector" appears only on the main grid's menu. Example: a
        /// right-click on a master data header shows two entries (Group, Hide); on the main grid's
        /// header it shows three.
        /// </summary>
        public override void GridContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            if (this.SelectedClickedHeader != null)
            {
                this.HeaderContextMenuItems.Clear();
                this.HeaderContextMenuItems.Add(new WpfControls.Layout.ContextMenuItem { Id = "GroupColumn", OriginalText = "Group by this column" });
                if (this.selectedContextMenu.Name == "GridContextMenu")
                {
                    this.HeaderContextMenuItems.Add(new WpfControls.Layout.ContextMenuItem { Id = "ColumnChooser", OriginalText = "Column selector" });
                }
                this.HeaderContextMenuItems.Add(new WpfControls.Layout.ContextMenuItem { Id = "HideColumn", OriginalText = "Hide column" });
                this.selectedContextMenu.ItemsSource = this.HeaderContextMenuItems;
                this.selectedContextMenu.Visibility = Visibility.Visible;
            }
            else
            {
                // Cell and row clicks share the same RowContextMenuItems list.
                this.selectedContextMenu.ItemsSource = this.RowContextMenuItems;
                this.selectedContextMenu.Visibility = Visibility.Visible;
            }
        }

        public override void GroupContextMenu()
        {
            // Uses the header captured from the menu currently open.
            this.GroupColumn(this.SelectedClickedHeader.Column);
        }

        /// <summary>
        /// Reuses the sort direction stored for this column's UniqueName, or null when none is
        /// stored. It adds a count aggregate with the translated caption "Rows: ".
        /// </summary>
        public override void GroupColumn(Telerik.Windows.Controls.GridViewColumn column)
        {
            ListSortDirection? direction = null;
            if (this.GroupSortDirections.ContainsKey(column.UniqueName))
            {
                direction = this.GroupSortDirections[column.UniqueName];
            }

            CountFunction countFunction = new CountFunction();
            countFunction.Caption = $"{Translation.GetTranslation("Rows")}: ";
            GroupDescriptor groupDescriptor = new GroupDescriptor() { Member = column.UniqueName, SortDirection = direction };
            groupDescriptor.AggregateFunctions.Add(countFunction);

            // Grouping goes to the grid behind the open menu, not always the main grid. Example:
            // grouping a "Name" header on the result grid groups the result grid by "Name". When
            // selectedGrid is null, nothing is added.
            this.selectedGrid?.GroupDescriptors.Add(groupDescriptor);
            this.BaseViewModel?.Translate();
        }

        /// <summary>
        /// Unlike the list views, the base handler is not called, so only the ids listed here are
        /// handled and any other id is ignored.
        /// </summary>
        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            WpfControls.Layout.ContextMenuItem item = (e.OriginalSource as RadMenuItem)?.DataContext as WpfControls.Layout.ContextMenuItem;
            switch (item.Id)
            {
                case "ColumnChooser":
                    this.ColumnChooser.Visibility = Visibility.Visible;
                    break;
                case "HideColumn":
                    // Hiding and grouping both need a clicked header that has a column.
                    if (this.SelectedClickedHeader != null && this.SelectedClickedHeader.Column != null)
                    {
                        this.HideColumn(this.ClickedHeader.Column);
                    }

                    break;
                case "GroupColumn":
                    if (this.SelectedClickedHeader != null && this.SelectedClickedHeader.Column != null)
                    {
                        this.GroupContextMenu();
                    }

                    break;

                case "CopyColumn":
                    this.CopyColumnValue();
                    break;

                case "HistoryColumn":
                    this.ShowHistory();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// async void, so callers do not wait for the history call to finish. The view model method
        /// is chosen by the recorded menu's name; any other name does nothing.
        /// </summary>
        public async void ShowHistory()
        {
            switch (this.selectedContextMenu.Name)
            {
                case "GridContextMenu":
                    await this.ViewModel.ShowDetailHistory();
                    break;
                case "GridMasterDataContextMenu":
                    await this.ViewModel.ShowMasterFieldHistory();
                    break;
                case "GridResultDataContextMenu":
                    await this.ViewModel.ShowResultFieldHistory();
                    break;
            }
        }

        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();
            // Appended after the base entries; its id "HistoryColumn" is routed to ShowHistory by
            // ItemClick.
            this.RowContextMenuItems.Add(new WpfControls.Layout.ContextMenuItem { Id = "HistoryColumn", OriginalText = "Show History" });
        }
    }

}
