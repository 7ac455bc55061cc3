// Stand-in for Telerik's WPF controls: the data grid, built on WPF's DataGrid. Telerik's columns,
// selection, editing, filtering and grouping members are mapped onto the DataGrid's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewDataControl : DataGrid
    {
        /// <summary>
        /// Both Multiple and Extended become DataGrid's Extended mode. In this stub a Multiple grid
        /// therefore needs Ctrl or Shift to add rows to the selection, while Telerik's Multiple
        /// mode toggles a row with a plain click.
        /// </summary>
        public static readonly new DependencyProperty SelectionModeProperty =
            DependencyProperty.Register("SelectionMode", typeof(SelectionMode), typeof(GridViewDataControl),
                new PropertyMetadata(SelectionMode.Single, (d, e) => ((DataGrid)d).SetValue(DataGrid.SelectionModeProperty,
                    (SelectionMode)e.NewValue == SelectionMode.Single ? DataGridSelectionMode.Single : DataGridSelectionMode.Extended)));

        /// <summary>
        /// ShowGroupPanel, IsFilteringAllowed and FrozenColumnsSplitterVisibility are only stored
        /// in this stub. No group panel or splitter is drawn, and filters still apply when
        /// IsFilteringAllowed is false. In Telerik these properties control that UI.
        /// </summary>
        public static readonly DependencyProperty ShowGroupPanelProperty =
            DependencyProperty.Register("ShowGroupPanel", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));

        public static readonly DependencyProperty IsFilteringAllowedProperty =
            DependencyProperty.Register("IsFilteringAllowed", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));

        public static readonly DependencyProperty FrozenColumnsSplitterVisibilityProperty =
            DependencyProperty.Register("FrozenColumnsSplitterVisibility", typeof(Visibility), typeof(GridViewDataControl), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Only stored: no columns are frozen on the right side in this stub, unlike Telerik.
        /// </summary>
        public static readonly DependencyProperty RightFrozenColumnCountProperty =
            DependencyProperty.Register("RightFrozenColumnCount", typeof(int), typeof(GridViewDataControl), new PropertyMetadata(0));

        /// <summary>
        /// This property hides DataGrid's own ClipboardCopyMode and is never copied to it. Copying
        /// therefore follows the inherited DataGrid setting, not the Telerik mode set here.
        /// </summary>
        public static readonly new DependencyProperty ClipboardCopyModeProperty =
            DependencyProperty.Register("ClipboardCopyMode", typeof(GridViewClipboardCopyMode), typeof(GridViewDataControl),
                new PropertyMetadata(GridViewClipboardCopyMode.Default));

        private readonly GridViewColumnCollection columns = new GridViewColumnCollection();
        private readonly ObservableCollection<object> selectedItems = new ObservableCollection<object>();
        private readonly ObservableCollection<GridViewCellInfo> selectedCells = new ObservableCollection<GridViewCellInfo>();
        private bool syncingColumns;
        private bool syncingSelection;
        private object editOldData;
        private IDictionary<string, object> rowOldValues;

        public GridViewDataControl()
        {
            columns.CollectionChanged += OnColumnsChanged;
            base.Columns.CollectionChanged += OnBaseColumnsChanged;
            selectedItems.CollectionChanged += OnSelectedItemsChanged;
            FilterDescriptors.CollectionChanged += (s, e) => ApplyFilters(e);
            GroupDescriptors.CollectionChanged += (s, e) => ApplyGroups();
            SortDescriptors.CollectionChanged += (s, e) => ApplySorts();
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.BeginEdit, (s, e) => BeginEdit()));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.CommitEdit, (s, e) => CommitEdit()));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.CancelRowEdit, (s, e) => CancelEdit()));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.SelectCurrentUnit, (s, e) => SelectCurrentUnit()));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.MoveDown, (s, e) => MoveCurrent(1, 0)));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.MoveUp, (s, e) => MoveCurrent(-1, 0)));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.MoveLeft, (s, e) => MoveCurrent(0, -1)));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.MoveRight, (s, e) => MoveCurrent(0, 1)));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.MoveNext, (s, e) => MoveNext()));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.SearchByText, (s, e) => SearchByText(e.Parameter as string)));
            // The handler is empty, so the command is accepted but pins nothing. In Telerik it
            // pins or unpins the row.
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.TogglePinnedRowState, (s, e) => { }));
            KeyboardCommandProvider = new DefaultKeyboardCommandProvider(this);
        }

        public new event EventHandler<GridViewAutoGeneratingColumnEventArgs> AutoGeneratingColumn;

        public new event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public new event EventHandler<GridViewSelectedCellsChangedEventArgs> SelectedCellsChanged;

        public new event EventHandler<GridViewBeginningEditRoutedEventArgs> BeginningEdit;

        public new event EventHandler<GridViewRowDetailsEventArgs> LoadingRowDetails;

        public event EventHandler<GridViewCellClipboardEventArgs> CopyingCellClipboardContent;

        public event EventHandler<RadRoutedEventArgs> Copied;

        public event EventHandler<EventArgs> DataLoaded;

        public event EventHandler<GridViewDeletingEventArgs> Deleting;

        public event EventHandler<GridViewAddingNewEventArgs> AddingNewDataItem;

        public event EventHandler<GridViewCellEditEndedEventArgs> CellEditEnded;

        public event EventHandler<GridViewCellValidatedEventArgs> CellValidated;

        public event EventHandler<GridViewRowEditEndedEventArgs> RowEditEnded;

        public event EventHandler<RowLoadedEventArgs> RowLoaded;

        public event EventHandler<GridViewFilteredEventArgs> Filtered;

        public event EventHandler<FilterOperatorsLoadingEventArgs> FilterOperatorsLoading;

        public new event EventHandler<GridViewSortingEventArgs> Sorting;

        public event EventHandler<GridViewCurrentCellInfoChangedEventArgs> CurrentCellInfoChanged;

        public event EventHandler<GridViewPreparingCellForEditEventArgs> PreparedCellForEdit;

        public event EventHandler<GridViewElementExportingEventArgs> ElementExporting;

        public event EventHandler<GridViewElementExportingToDocumentEventArgs> ElementExportingToDocument;

        public new GridViewColumnCollection Columns
        {
            get { return columns; }
        }

        public new ObservableCollection<object> SelectedItems
        {
            get { return selectedItems; }
        }

        public new ObservableCollection<GridViewCellInfo> SelectedCells
        {
            get { return selectedCells; }
        }

        public new SelectionMode SelectionMode
        {
            get { return (SelectionMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        public new GridViewClipboardCopyMode ClipboardCopyMode
        {
            get { return (GridViewClipboardCopyMode)GetValue(ClipboardCopyModeProperty); }
            set { SetValue(ClipboardCopyModeProperty, value); }
        }

        public bool ShowGroupPanel
        {
            get { return (bool)GetValue(ShowGroupPanelProperty); }
            set { SetValue(ShowGroupPanelProperty, value); }
        }

        public bool IsFilteringAllowed
        {
            get { return (bool)GetValue(IsFilteringAllowedProperty); }
            set { SetValue(IsFilteringAllowedProperty, value); }
        }

        public Visibility FrozenColumnsSplitterVisibility
        {
            get { return (Visibility)GetValue(FrozenColumnsSplitterVisibilityProperty); }
            set { SetValue(FrozenColumnsSplitterVisibilityProperty, value); }
        }

        public int LeftFrozenColumnCount
        {
            get { return FrozenColumnCount; }
            set { FrozenColumnCount = value; }
        }

        public int RightFrozenColumnCount
        {
            get { return (int)GetValue(RightFrozenColumnCountProperty); }
            set { SetValue(RightFrozenColumnCountProperty, value); }
        }

        /// <summary>
        /// Top and Pinned are treated like Bottom. Any value but None turns on DataGrid's new-item
        /// row, which is always at the bottom, and the getter then reports Bottom. Telerik places
        /// the row at the top for Top.
        /// </summary>
        public GridViewNewRowPosition NewRowPosition
        {
            get { return CanUserAddRows ? GridViewNewRowPosition.Bottom : GridViewNewRowPosition.None; }
            set { CanUserAddRows = value != GridViewNewRowPosition.None; }
        }

        public FilterDescriptorCollection FilterDescriptors { get; } = new FilterDescriptorCollection();

        public GroupDescriptorCollection GroupDescriptors { get; } = new GroupDescriptorCollection();

        public SortDescriptorCollection SortDescriptors { get; } = new SortDescriptorCollection();

        public IKeyboardCommandProvider KeyboardCommandProvider { get; set; }

        /// <summary>
        /// Commands queued by PendingCommands.Add and run by ExecutePendingCommand.
        /// </summary>
        public IList<ICommand> PendingCommands { get; } = new List<ICommand>();

        public new GridViewColumn CurrentColumn
        {
            get { return base.CurrentColumn as GridViewColumn; }
            set { base.CurrentColumn = value; }
        }

        /// <summary>
        /// The current cell as item and column.
        /// </summary>
        public GridViewCellInfo CurrentCellInfo
        {
            get
            {
                var current = base.CurrentCell;
                return current.IsValid ? new GridViewCellInfo(current.Item, current.Column as GridViewColumn) : null;
            }

            set
            {
                base.CurrentCell = value == null ? default(DataGridCellInfo) : new DataGridCellInfo(value.Item, value.Column);
            }
        }

        /// <summary>
        /// The cell control of the current cell, when it is shown.
        /// </summary>
        public new GridViewCell CurrentCell
        {
            get
            {
                var current = base.CurrentCell;
                if (!current.IsValid || current.Column == null)
                {
                    return null;
                }

                return current.Column.GetCellContent(current.Item) as GridViewCell;
            }
        }

        public GridViewRow CurrentRow
        {
            get { return CurrentItem == null ? null : ItemContainerGenerator.ContainerFromItem(CurrentItem) as GridViewRow; }
        }

        /// <summary>
        /// The row being edited, or null.
        /// </summary>
        public GridViewRow RowInEditMode
        {
            get { return ItemContainerGenerator.Items.Select(i => ItemContainerGenerator.ContainerFromItem(i)).OfType<GridViewRow>().FirstOrDefault(r => r.IsEditing); }
        }

        public IEnumerable<GridViewRow> Rows
        {
            get { return Items.Cast<object>().Select(i => ItemContainerGenerator.ContainerFromItem(i)).OfType<GridViewRow>(); }
        }

        /// <summary>
        /// Reads the items again from the source.
        /// </summary>
        public void Rebind()
        {
            Items.Refresh();
        }

        public void ExecutePendingCommand()
        {
            var commands = PendingCommands.ToList();
            PendingCommands.Clear();
            foreach (var command in commands)
            {
                if (command is RoutedCommand routed)
                {
                    if (routed.CanExecute(null, this))
                    {
                        routed.Execute(null, this);
                    }
                }
                else if (command.CanExecute(null))
                {
                    command.Execute(null);
                }
            }
        }

        /// <summary>
        /// Moves the column at one display index to another.
        /// </summary>
        public void ReorderColumns(int sourceIndex, int targetIndex)
        {
            var column = base.Columns.FirstOrDefault(c => c.DisplayIndex == sourceIndex);
            if (column != null && targetIndex >= 0 && targetIndex < base.Columns.Count)
            {
                column.DisplayIndex = targetIndex;
            }
        }

        public void SelectItemsRange(int startIndex, int endIndex, bool clearPreviousSelection)
        {
            if (clearPreviousSelection)
            {
                SelectedItems.Clear();
            }

            int from = Math.Min(startIndex, endIndex);
            int to = Math.Max(startIndex, endIndex);
            for (int i = from; i <= to && i < Items.Count; i++)
            {
                if (!SelectedItems.Contains(Items[i]))
                {
                    SelectedItems.Add(Items[i]);
                }
            }
        }

        /// <summary>
        /// The item a Shift-selection extends from: the first selected item.
        /// </summary>
        public object GetSelectionAnchorItem()
        {
            return SelectedItems.FirstOrDefault();
        }

        public void ExpandAllGroups()
        {
            SetAllExpanders(true);
        }

        public void CollapseAllGroups()
        {
            SetAllExpanders(false);
        }

        /// <summary>
        /// Hierarchy is imitated with row details: every realized row shows its details element
        /// instead of expanding a child grid as Telerik does.
        /// </summary>
        public void ExpandAllHierarchyItems()
        {
            foreach (var row in Rows)
            {
                row.DetailsVisibility = Visibility.Visible;
            }
        }

        public void CollapseAllHierarchyItems()
        {
            foreach (var row in Rows)
            {
                row.DetailsVisibility = Visibility.Collapsed;
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new GridViewRow();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is GridViewRow;
        }

        protected override void OnAutoGeneratingColumn(DataGridAutoGeneratingColumnEventArgs e)
        {
            base.OnAutoGeneratingColumn(e);
            var column = new GridViewDataColumn
            {
                Header = e.PropertyName,
                UniqueName = e.PropertyName,
                DataMemberBinding = new Binding(e.PropertyName),
                IsReadOnly = e.Column.IsReadOnly
            };
            var args = new GridViewAutoGeneratingColumnEventArgs
            {
                Column = column,
                ItemPropertyInfo = new ItemPropertyInfo(e.PropertyName, e.PropertyType, e.PropertyDescriptor)
            };
            AutoGeneratingColumn?.Invoke(this, args);
            e.Cancel = args.Cancel;
            e.Column = args.Column;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            syncingSelection = true;
            try
            {
                foreach (var item in e.RemovedItems)
                {
                    selectedItems.Remove(item);
                }

                foreach (var item in e.AddedItems)
                {
                    if (!selectedItems.Contains(item))
                    {
                        selectedItems.Add(item);
                    }
                }
            }
            finally
            {
                syncingSelection = false;
            }

            SelectionChanged?.Invoke(this, new SelectionChangeEventArgs(e.RemovedItems.Cast<object>().ToList(), e.AddedItems.Cast<object>().ToList()));
        }

        protected override void OnSelectedCellsChanged(SelectedCellsChangedEventArgs e)
        {
            base.OnSelectedCellsChanged(e);
            var added = e.AddedCells.Select(c => new GridViewCellInfo(c.Item, c.Column as GridViewColumn)).ToList();
            var removed = e.RemovedCells.Select(c => new GridViewCellInfo(c.Item, c.Column as GridViewColumn)).ToList();
            foreach (var cell in removed)
            {
                selectedCells.Remove(cell);
            }

            foreach (var cell in added)
            {
                selectedCells.Add(cell);
            }

            SelectedCellsChanged?.Invoke(this, new GridViewSelectedCellsChangedEventArgs(added, removed));
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            // The old cell is always passed as null. Telerik reports the previous current cell.
            CurrentCellInfoChanged?.Invoke(this, new GridViewCurrentCellInfoChangedEventArgs(null, CurrentCellInfo));
        }

        protected override void OnBeginningEdit(DataGridBeginningEditEventArgs e)
        {
            var column = e.Column as GridViewColumn;
            if (column != null && !column.CanEdit(e.Row.Item))
            {
                e.Cancel = true;
                return;
            }

            var args = new GridViewBeginningEditRoutedEventArgs
            {
                Row = e.Row as GridViewRow,
                Cell = column?.GetCellContent(e.Row) as GridViewCell
            };
            BeginningEdit?.Invoke(this, args);
            e.Cancel = args.Cancel;
            if (!e.Cancel)
            {
                editOldData = column?.GetCellValue(e.Row.Item);
                if (!e.Row.IsEditing)
                {
                    rowOldValues = TypeDescriptor.GetProperties(e.Row.Item).Cast<PropertyDescriptor>()
                        .ToDictionary(p => p.Name, p => p.GetValue(e.Row.Item));
                }

                base.OnBeginningEdit(e);
            }
        }

        protected override void OnPreparingCellForEdit(DataGridPreparingCellForEditEventArgs e)
        {
            base.OnPreparingCellForEdit(e);
            PreparedCellForEdit?.Invoke(this, new GridViewPreparingCellForEditEventArgs
            {
                Column = e.Column as GridViewColumn,
                Row = e.Row as GridViewRow,
                EditingElement = e.EditingElement
            });
        }

        protected override void OnCellEditEnding(DataGridCellEditEndingEventArgs e)
        {
            base.OnCellEditEnding(e);
            if (e.Cancel)
            {
                return;
            }

            var column = e.Column as GridViewColumn;
            var item = e.Row.Item;
            var oldData = editOldData;
            var action = e.EditAction == DataGridEditAction.Commit ? GridViewEditAction.Commit : GridViewEditAction.Cancel;
            var cell = e.EditingElement as GridViewCell;
            // Both events are raised later through the dispatcher, after the edit has ended.
            // CellValidated comes right before CellEditEnded and carries no validation result,
            // unlike Telerik's validation, which runs before the value is committed.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var args = new GridViewCellEditEndedEventArgs
                {
                    Cell = cell,
                    OldData = oldData,
                    NewData = column?.GetCellValue(item),
                    EditAction = action,
                    EditingElement = cell
                };
                CellValidated?.Invoke(this, new GridViewCellValidatedEventArgs { Cell = cell, EditorElement = (cell?.Content as GridViewEditorPresenter)?.Content as FrameworkElement });
                CellEditEnded?.Invoke(this, args);
            }));
        }

        protected override void OnRowEditEnding(DataGridRowEditEndingEventArgs e)
        {
            base.OnRowEditEnding(e);
            if (e.Cancel)
            {
                return;
            }

            var row = e.Row as GridViewRow;
            var action = e.EditAction == DataGridEditAction.Commit ? GridViewEditAction.Commit : GridViewEditAction.Cancel;
            var oldValues = rowOldValues ?? new Dictionary<string, object>();
            rowOldValues = null;
            // RowEditEnded is also deferred through the dispatcher, and OldValues holds a property
            // snapshot taken when editing of the row began.
            Dispatcher.BeginInvoke(new Action(() => RowEditEnded?.Invoke(this, new GridViewRowEditEndedEventArgs { Row = row, EditAction = action, OldValues = oldValues })));
        }

        protected override void OnLoadingRow(DataGridRowEventArgs e)
        {
            base.OnLoadingRow(e);
            RowLoaded?.Invoke(this, new RowLoadedEventArgs(e.Row as GridViewRow));
        }

        protected override void OnLoadingRowDetails(DataGridRowDetailsEventArgs e)
        {
            base.OnLoadingRowDetails(e);
            LoadingRowDetails?.Invoke(this, new GridViewRowDetailsEventArgs { Row = e.Row as GridViewRow, DetailsElement = e.DetailsElement });
        }

        protected override void OnAddingNewItem(AddingNewItemEventArgs e)
        {
            base.OnAddingNewItem(e);
            var args = new GridViewAddingNewEventArgs { NewObject = e.NewItem, OwnerGridViewItemsControl = this };
            AddingNewDataItem?.Invoke(this, args);
            if (!args.Cancel && args.NewObject != null)
            {
                e.NewItem = args.NewObject;
            }
        }

        protected override void OnSorting(DataGridSortingEventArgs eventArgs)
        {
            var column = eventArgs.Column as GridViewColumn;
            var oldState = ToSortingState(eventArgs.Column.SortDirection);
            var newState = oldState == SortingState.None ? SortingState.Ascending : oldState == SortingState.Ascending ? SortingState.Descending : SortingState.None;
            var args = new GridViewSortingEventArgs { Column = column, OldSortingState = oldState, NewSortingState = newState };
            Sorting?.Invoke(this, args);
            if (args.Cancel)
            {
                eventArgs.Handled = true;
                return;
            }

            // A handler's change to NewSortingState is ignored. The base then sorts by WPF's own
            // cycle, which goes from Descending back to Ascending, so a reported None state is not
            // applied.
            base.OnSorting(eventArgs);
        }

        protected override void OnCopyingRowClipboardContent(DataGridRowClipboardEventArgs args)
        {
            base.OnCopyingRowClipboardContent(args);
            for (int i = 0; i < args.ClipboardRowContent.Count; i++)
            {
                var content = args.ClipboardRowContent[i];
                var cellArgs = new GridViewCellClipboardEventArgs(new GridViewCellInfo(content.Item, content.Column as GridViewColumn), content.Content);
                CopyingCellClipboardContent?.Invoke(this, cellArgs);
                args.ClipboardRowContent[i] = new DataGridClipboardCellContent(content.Item, content.Column, cellArgs.Cancel ? null : cellArgs.Value);
            }
        }

        protected override void OnExecutedCopy(ExecutedRoutedEventArgs args)
        {
            base.OnExecutedCopy(args);
            Copied?.Invoke(this, new RadRoutedEventArgs());
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            ApplyFilters(null);
            ApplyGroups();
            Dispatcher.BeginInvoke(new Action(() => DataLoaded?.Invoke(this, EventArgs.Empty)));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Delete never goes through the keyboard command provider here: it raises Deleting and
            // then leaves row removal to DataGrid.
            if (KeyboardCommandProvider != null && e.Key != Key.Delete)
            {
                var commands = KeyboardCommandProvider.ProvideCommandsForKey(e.Key).ToList();
                if (commands.Count > 0)
                {
                    foreach (var command in commands)
                    {
                        PendingCommands.Add(command);
                    }

                    ExecutePendingCommand();
                    e.Handled = true;
                    return;
                }
            }

            if (e.Key == Key.Delete && CanUserDeleteRows && !IsReadOnly && RowInEditMode == null)
            {
                var args = new GridViewDeletingEventArgs(SelectedItems.ToList());
                Deleting?.Invoke(this, args);
                if (args.Cancel)
                {
                    e.Handled = true;
                    return;
                }
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Raised by the export methods for each element written.
        /// </summary>
        internal void OnElementExporting(GridViewElementExportingEventArgs e)
        {
            ElementExporting?.Invoke(this, e);
        }

        internal void OnElementExportingToDocument(GridViewElementExportingToDocumentEventArgs e)
        {
            ElementExportingToDocument?.Invoke(this, e);
        }

        private static SortingState ToSortingState(ListSortDirection? direction)
        {
            return direction == null ? SortingState.None : direction == ListSortDirection.Ascending ? SortingState.Ascending : SortingState.Descending;
        }

        private void SelectCurrentUnit()
        {
            if (CurrentItem != null)
            {
                SelectedItem = CurrentItem;
            }
        }

        private void MoveCurrent(int rows, int cols)
        {
            var info = CurrentCellInfo;
            int row = info == null ? 0 : Items.IndexOf(info.Item) + rows;
            var visibleColumns = base.Columns.Where(c => c.Visibility == Visibility.Visible).OrderBy(c => c.DisplayIndex).ToList();
            int col = info?.Column == null ? 0 : visibleColumns.IndexOf(info.Column) + cols;
            if (row < 0 || row >= Items.Count || col < 0 || col >= visibleColumns.Count)
            {
                return;
            }

            CommitEdit();
            CurrentCellInfo = new GridViewCellInfo(Items[row], visibleColumns[col] as GridViewColumn);
            CurrentItem = Items[row];
        }

        private void MoveNext()
        {
            var info = CurrentCellInfo;
            var visibleColumns = base.Columns.Where(c => c.Visibility == Visibility.Visible).OrderBy(c => c.DisplayIndex).ToList();
            if (info?.Column != null && visibleColumns.IndexOf(info.Column) == visibleColumns.Count - 1)
            {
                MoveCurrent(1, -(visibleColumns.Count - 1));
            }
            else
            {
                MoveCurrent(0, 1);
            }
        }

        /// <summary>
        /// Keeps only the items having the text in one of the bound columns' values.
        /// </summary>
        private void SearchByText(string text)
        {
            searchText = text;
            ApplyFilters(null);
        }

        private string searchText;

        private void ApplyFilters(NotifyCollectionChangedEventArgs change)
        {
            var view = Items;
            if (view == null || !view.CanFilter)
            {
                return;
            }

            var active = FilterDescriptors.Where(f => f.IsActive).ToList();
            var boundColumns = columns.OfType<GridViewBoundColumnBase>().ToList();
            string text = searchText;
            if (active.Count == 0 && string.IsNullOrEmpty(text))
            {
                view.Filter = null;
            }
            else
            {
                view.Filter = item => active.All(f => f.Matches(item))
                    && (string.IsNullOrEmpty(text) || boundColumns.Any(c => (Convert.ToString(c.GetCellValue(item)) ?? string.Empty).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
            }

            if (change != null)
            {
                Filtered?.Invoke(this, new GridViewFilteredEventArgs(
                    change.NewItems?.Cast<IFilterDescriptor>().ToList() ?? new List<IFilterDescriptor>(),
                    change.OldItems?.Cast<IFilterDescriptor>().ToList() ?? new List<IFilterDescriptor>()));
            }
        }

        private void ApplyGroups()
        {
            var view = Items;
            if (view == null || !view.CanGroup)
            {
                return;
            }

            view.GroupDescriptions.Clear();
            foreach (var descriptor in GroupDescriptors)
            {
                string member = descriptor is GroupDescriptor g ? g.Member : (descriptor as ColumnGroupDescriptor)?.Member;
                if (!string.IsNullOrEmpty(member))
                {
                    view.GroupDescriptions.Add(new PropertyGroupDescription(member));
                }
            }
        }

        private void ApplySorts()
        {
            var view = Items;
            if (view == null || !view.CanSort)
            {
                return;
            }

            view.SortDescriptions.Clear();
            foreach (var descriptor in SortDescriptors.OfType<SortDescriptor>())
            {
                view.SortDescriptions.Add(new SortDescription(descriptor.Member, descriptor.SortDirection));
            }
        }

        private void SetAllExpanders(bool expanded)
        {
            foreach (var expander in this.ChildrenOfType<Expander>())
            {
                expander.IsExpanded = expanded;
            }
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (syncingColumns)
            {
                return;
            }

            syncingColumns = true;
            try
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    base.Columns.Clear();
                    foreach (var column in columns)
                    {
                        base.Columns.Add(column);
                    }

                    return;
                }

                if (e.OldItems != null)
                {
                    foreach (DataGridColumn column in e.OldItems)
                    {
                        base.Columns.Remove(column);
                    }
                }

                if (e.NewItems != null)
                {
                    int index = e.NewStartingIndex;
                    foreach (DataGridColumn column in e.NewItems)
                    {
                        if (index >= 0 && index <= base.Columns.Count)
                        {
                            base.Columns.Insert(index++, column);
                        }
                        else
                        {
                            base.Columns.Add(column);
                        }
                    }
                }
            }
            finally
            {
                syncingColumns = false;
            }
        }

        private void OnBaseColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (syncingColumns)
            {
                return;
            }

            syncingColumns = true;
            try
            {
                columns.Clear();
                foreach (var column in base.Columns.OfType<GridViewColumn>())
                {
                    columns.Add(column);
                }
            }
            finally
            {
                syncingColumns = false;
            }
        }

        private void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (syncingSelection)
            {
                return;
            }

            syncingSelection = true;
            try
            {
                if (base.SelectionMode == DataGridSelectionMode.Single)
                {
                    SelectedItem = selectedItems.LastOrDefault();
                    return;
                }

                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    UnselectAll();
                    foreach (var item in selectedItems)
                    {
                        base.SelectedItems.Add(item);
                    }

                    return;
                }

                if (e.OldItems != null)
                {
                    foreach (var item in e.OldItems)
                    {
                        base.SelectedItems.Remove(item);
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (var item in e.NewItems)
                    {
                        base.SelectedItems.Add(item);
                    }
                }
            }
            finally
            {
                syncingSelection = false;
            }
        }
    }

    public enum GridViewNewRowPosition
    {
        None,
        Top,
        Bottom,
        Pinned
    }
}

namespace Telerik.Windows.Controls
{
    using Telerik.Windows.Controls.GridView;

    public enum GridViewClipboardCopyMode
    {
        None,
        Default,
        Cells,
        Header,
        Footer,
        SkipHiddenColumns
    }

    public class RadGridView : GridViewDataControl
    {
    }
}
