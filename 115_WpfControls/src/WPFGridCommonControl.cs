/*
 * Wraps a Telerik RadGridView with column setup, spreadsheet-style keyboard and mouse editing,
 * copy, search, column chooser, grouping, translation, layout persistence and export. The hosting
 * view assigns GridView and, if it has them, ContextMenus, ColumnChooser, ColumnListView,
 * TxtFilter and MainGrid, then calls InitializeGrid, which hooks every grid and context-menu
 * handler. When the DataContext changes to an IBaseListViewModel, the control registers itself on
 * it as layout, export, translate and expand view and listens for search changes. Editing
 * navigation shares state across handlers: the current editor presenter, its inner text box, the
 * caret position, two edge flags and a Ctrl+N flag. Those fields are set when a cell is prepared
 * for edit, updated by selection, key and mouse events, and read when the next key goes up.
 */
using Caliburn.Micro;
using Events;
using Events.Delegates;
using Events.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Persistence;
using Telerik.Windows.Persistence.Services;
using WpfControls.Attributes;
using WpfControls.CommandProviders;
using WpfControls.Converters;
using WpfControls.Interfaces;
using WpfControls.Layout;
using WPFControls = Telerik.Windows.Controls;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
using WpfControls.Controls;
using Microsoft.Win32;
using Translations.WPF;
using Translations;
using System.Windows.Interactivity;
using System.ComponentModel;

namespace WpfControls
{
    /// <summary>
    /// Implements the view-side interfaces the view model calls back into: ITranslateView through
    /// TranslateNow, ISupportLayout through GetLayout and SetLayout, ISupportExport through
    /// ExportData, and IExpandable through SetExpanded.
    /// </summary>
    public class WPFGridCommonControl : System.Windows.Controls.UserControl, ITranslateView, ISupportLayout, ISupportExport, IExpandable, IDisposable
    {
        #region Variables
        /// <summary>
        /// View model taken from the DataContext in Grid_DataContextChanged; it is null until a
        /// DataContext of type IBaseListViewModel arrives, so calls to it use the null-conditional
        /// operator.
        /// </summary>
        private IBaseListViewModel baseViewModel = null;

        /// <summary>
        /// Menu shown when a column header is right-clicked; InitializeHeaderContextMenuItems
        /// replaces this collection, and TranslateNow fills in each item's Text from its
        /// OriginalText.
        /// </summary>
        private ObservableCollection<ContextMenuItem> headerContextMenuItems = new ObservableCollection<ContextMenuItem>();
        /// <summary>
        /// Menu shown for any other right-click target; it starts with the single Copy item from
        /// InitializeRowContextMenuItems.
        /// </summary>
        private ObservableCollection<ContextMenuItem> rowContextMenuItems = new ObservableCollection<ContextMenuItem>();

        private RadGridView gridView = null;
        /// <summary>
        /// Holds a layout stream that SetLayout received before the grid was loaded; Grid_Loaded
        /// applies it and then sets this back to null.
        /// </summary>
        private Stream layout = null;
        private RadContextMenu contextMenu = null;
        private Grid columnChooser = null;
        private RadListBox columnListView = null;
        private RadMaskedTextInput txtFilter = null;
        private string filterText = null;
        private Grid mainGrid = null;

        /// <summary>
        /// Trimmed text of the current cell. GridView_CurrentCellInfoChanged and
        /// CopyingCellClipboardContent update it, and Grid_Copied and CopyColumnValue put it on the
        /// clipboard.
        /// </summary>
        private string copyValue = "";

        private Dictionary<string, string> columnsTexts = new Dictionary<string, string>();
        /// <summary>
        /// Optional sort direction per column UniqueName, used by GroupColumn; a column with no
        /// entry is grouped with a null SortDirection.
        /// </summary>
        private Dictionary<string, ListSortDirection> groupSortDirections = new Dictionary<string, ListSortDirection>();

        /// <summary>
        /// Columns the select-all and unselect-all buttons leave untouched: the state-image column
        /// and the row-details toggle column by default.
        /// </summary>
        private List<string> columnsNotHide = new List<string> { "ObjectStateImage", "ToggleRowDetails" };
        #endregion

        /// <summary>
        /// The constructor replaces the static Telerik LocalizationManager.Manager and registers
        /// GridViewCustomPropertyProvider for RadGridView with the persistence ServiceProvider, so
        /// both settings apply process-wide and are set again by every new instance.
        /// </summary>
        public WPFGridCommonControl()
        {
            LocalizationManager.Manager = new CustomLocalizationManager();
            ServiceProvider.RegisterPersistenceProvider<ICustomPropertyProvider>(typeof(RadGridView), new GridViewCustomPropertyProvider());
        }

        #region Properties
        public IBaseListViewModel BaseViewModel
        {
            get { return baseViewModel; }
            set { baseViewModel = value; }
        }

        public ObservableCollection<ContextMenuItem> HeaderContextMenuItems
        {
            get { return headerContextMenuItems; }
            set { headerContextMenuItems = value; }
        }

        public ObservableCollection<ContextMenuItem> RowContextMenuItems
        {
            get { return rowContextMenuItems; }
            set { rowContextMenuItems = value; }
        }

        public RadGridView GridView
        {
            get { return gridView; }
            set
            {
                // Assigning the same reference again returns early; the other control-reference
                // setters below follow the same rule.
                if (gridView == value)
                    return;

                gridView = value;
            }
        }

        public RadListBox ColumnListView
        {
            get { return columnListView; }
            set
            {
                if (columnListView == value)
                    return;

                columnListView = value;
            }
        }

        public RadMaskedTextInput TxtFilter
        {
            get { return txtFilter; }
            set
            {
                if (txtFilter == value)
                    return;

                txtFilter = value;
            }
        }

        public Stream Layout
        {
            get { return layout; }
            set
            {
                if (layout == value)
                    return;

                layout = value;
            }
        }

        public RadContextMenu ContextMenus
        {
            get { return contextMenu; }
            set
            {
                if (contextMenu == value)
                    return;

                contextMenu = value;
            }
        }

        public Grid ColumnChooser
        {
            get { return columnChooser; }
            set
            {
                if (columnChooser == value)
                    return;

                columnChooser = value;
            }
        }

        /// <summary>
        /// The header cell the context menu was opened on, or null when there is no context menu or
        /// the click was not on a header; the menu handlers use this to choose between header and
        /// row items.
        /// </summary>
        public GridViewHeaderCell ClickedHeader
        {
            get
            {
                return ContextMenus?.GetClickedElement<GridViewHeaderCell>();
            }
        }

        public GridViewCell ClickedCell
        {
            get
            {
                return ContextMenus?.GetClickedElement<GridViewCell>();
            }
        }

        public GridViewRow ClickedRow
        {
            get
            {
                return ContextMenus?.GetClickedElement<GridViewRow>();
            }
        }

        public string ColumnFilter
        {
            get { return filterText; }
            set
            {
                if (filterText == value)
                    return;

                filterText = value;
            }
        }

        /// <summary>
        /// Can be replaced as a whole from outside; GroupColumn reads whichever dictionary is
        /// assigned at the time of grouping.
        /// </summary>
        public Dictionary<string, ListSortDirection> GroupSortDirections
        {
            get { return groupSortDirections; }
            set
            {
                if (value == groupSortDirections)
                    return;

                groupSortDirections = value;
            }
        }

        public List<string> ColumnsNotHidden
        {
            get { return columnsNotHide; }
            set
            {
                if (value == columnsNotHide)
                    return;

                columnsNotHide = value;
            }
        }

        public Dictionary<string, string> ColumnsTexts
        {
            get { return columnsTexts; }
        }

        public Grid MainGrid
        {
            get { return mainGrid; }
            set
            {
                if (value == mainGrid)
                    return;

                mainGrid = value;
            }
        }
        #endregion

        #region GridView

        /// <summary>
        /// Initializes RadGridView after constructor is initialized
        /// </summary>
        public virtual void InitializeGrid()
        {
            // InitializeGrid needs GridView to be assigned first, and ColumnChooser too if the
            // header menu should offer the column selector. Each call adds the handlers again, so
            // it should run once per grid.
            GridView.AutoGeneratingColumn += AutoGeneratingColumn;
            GridView.Loaded += new RoutedEventHandler(Grid_Loaded);
            GridView.DataLoaded += GridView_DataLoaded;
            GridView.DataContextChanged += new DependencyPropertyChangedEventHandler(Grid_DataContextChanged);
            GridView.CopyingCellClipboardContent += new EventHandler<GridViewCellClipboardEventArgs>(CopyingCellClipboardContent);
            GridView.Copied += new EventHandler<RadRoutedEventArgs>(Grid_Copied);
            GridView.SelectedCellsChanged += new EventHandler<GridViewSelectedCellsChangedEventArgs>(Grid_SelectedCellsChanged);
            GridView.PreviewKeyDown += new KeyEventHandler(Grid_PreviewKeyDown);
            GridView.PreviewKeyUp += new KeyEventHandler(Grid_PreviewKeyUp);
            GridView.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(Grid_PreviewMouseLeftButtonDown);
            GridView.PreviewMouseRightButtonDown += new MouseButtonEventHandler(Grid_PreviewMouseRightButtonDown);
            GridView.PreviewMouseUp += new MouseButtonEventHandler(Grid_PreviewMouseUp);
            GridView.PreparedCellForEdit += GridView_PreparedCellForEdit;
            GridView.CurrentCellInfoChanged += GridView_CurrentCellInfoChanged;
            GridView.BeginningEdit += GridView_BeginningEdit;
            GridView.ElementExportingToDocument += Grid_ElementExportingToDocument;
            // The custom keyboard command provider takes over the grid's built-in key commands;
            // the Preview key handlers below run before it.
            GridView.KeyboardCommandProvider = new CustomKeyboardCommandProvider(GridView);

            // Without a RadContextMenu no menu handlers are hooked and both item collections keep
            // their initial values, so right-click menus and their translation stay empty.
            if (ContextMenus != null)
            {
                ContextMenus.Opened += new RoutedEventHandler(GridContextMenu_Opened);
                ContextMenus.Opening += new Telerik.Windows.RadRoutedEventHandler(GridContextMenu_Opening);
                ContextMenus.ItemClick += new Telerik.Windows.RadRoutedEventHandler(GridContextMenu_ItemClick);
                InitializeHeaderContextMenuItems();
                InitializeRowContextMenuItems();
            }
        }

        /// <summary>
        /// Custom export date format d/m/yyyy hh:mm:ss
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void Grid_ElementExportingToDocument(object sender, GridViewElementExportingToDocumentEventArgs e)
        {
            // Only exported data cells holding a DateTime get the fixed date-time format; headers,
            // groups and cells of any other type keep the exporter's default style.
            if (e.Element == WPFControls.ExportElement.Cell)
            {
                if (e.Value is DateTime)
                {
                    GridViewDocumentVisualExportParameters parameters = e.VisualParameters as GridViewDocumentVisualExportParameters;
                    parameters.Style = new CellSelectionStyle
                    {
                        Format = new Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat("d/m/yyyy hh:mm:ss")
                    };
                }
            }
        }

        /// <summary>
        /// Event raised when grid column auto generates
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            // Column setup runs in a fixed order. The state-image column is replaced first,
            // converters for DateTime and decimal types come next, then the original header is
            // recorded and display attributes are applied, and visibility is decided last.
            PropertyDescriptor property = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

            e.Column.IsReadOnly = property.IsReadOnly;
            // The state-image property becomes a fixed 26-pixel image column with an empty header
            // that cannot be reordered, filtered or resized.
            if (e.Column.UniqueName == "ObjectStateImage")
            {
                GridViewImageColumn imageColumn = new GridViewImageColumn
                {
                    DataMemberBinding = new Binding("ObjectStateImage"), // the property to bind to
                    ImageStretch = Stretch.None,
                    Header = "",
                    IsReorderable = false,
                    IsFilterable = false,
                    Width = 26,
                    IsResizable = false
                };

                e.Column = imageColumn;
            }

            // DateTime and nullable DateTime columns bind through UTCToLocalConverter, so stored
            // values are shown in local time.
            if (property.PropertyType.Equals(typeof(DateTime)) || property.PropertyType.Equals(typeof(DateTime?)))
            {
                GridViewDataColumn column = (GridViewDataColumn)e.Column;
                UTCToLocalConverter converter = new UTCToLocalConverter();
                column.DataMemberBinding.Converter = converter;
                e.Column = column;
            }

            // Decimal and nullable decimal columns bind through DecimalConverter and are
            // right-aligned; a DisplayAlignmentAttribute further down can still change that
            // alignment.
            if (property.PropertyType.Equals(typeof(decimal)) || property.PropertyType.Equals(typeof(decimal?)))
            {
                GridViewDataColumn column = (GridViewDataColumn)e.Column;
                Converters.DecimalConverter converter = new Converters.DecimalConverter();
                column.DataMemberBinding.Converter = converter;
                column.TextAlignment = TextAlignment.Right;
                e.Column = column;
            }

            var label = property.Attributes[typeof(DisplayAttribute)];

            // Only the first header seen for a UniqueName is kept. If the same column is generated
            // again, for example after new data is bound, a header that has since been translated
            // does not replace the original.
            if (!columnsTexts.ContainsKey(e.Column.UniqueName))
            {
                columnsTexts.Add(e.Column.UniqueName, e.Column.Header.ToString());
            }

            var alignment = property.Attributes[typeof(DisplayAlignmentAttribute)] as DisplayAlignmentAttribute;
            if (alignment != null)
            {
                e.Column.TextAlignment = alignment.Alignment;
            }

            var displayDataFormat = property.Attributes[typeof(DisplayDataFormatAttribute)] as DisplayDataFormatAttribute;
            if (displayDataFormat != null)
            {
                GridViewDataColumn column = e.Column as GridViewDataColumn;
                column.DataFormatString = displayDataFormat.Format;
                e.Column = column;
            }

            var displayViewLength = property.Attributes[typeof(DisplayViewLengthAttribute)] as DisplayViewLengthAttribute;
            if (displayViewLength != null)
            {
                // A positive Width wins and sets a fixed pixel width, for example 120 gives a
                // 120-pixel column. Otherwise MinWidth is used when MinWidthSet is true, and
                // ViewLength when it is not.
                if (displayViewLength.Width > 0)
                {
                    e.Column.Width = new GridViewLength(displayViewLength.Width, GridViewLengthUnitType.Pixel);
                }
                else
                {
                    if (displayViewLength.MinWidthSet)
                        e.Column.MinWidth = displayViewLength.MinWidth;
                    else
                        e.Column.Width = displayViewLength.ViewLength;
                }
            }

            // A column without a DisplayAttribute is hidden. So is one whose attribute explicitly
            // sets Order to 0. GetOrder returns null when Order was never set, and null is not 0,
            // so such a column stays visible.
            if (label == null || (label as DisplayAttribute).GetOrder() == 0)
            {
                HideColumn(e.Column);
            }
        }

        /// <summary>
        /// Event raised when grid is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // The state-image column is moved to position 0, and at least one left column is
            // frozen so it stays in view while scrolling horizontally. A frozen count that is
            // already larger than zero is kept.
            GridViewColumn reorderColumn = GridView.Columns["ObjectStateImage"];
            if (reorderColumn != null)
            {
                GridView.ReorderColumns(reorderColumn.DisplayIndex, 0);
                GridView.LeftFrozenColumnCount = GridView.LeftFrozenColumnCount == 0 ? 1 : GridView.LeftFrozenColumnCount;
                GridView.FrozenColumnsSplitterVisibility = Visibility.Hidden;
            }

            // Sorts the column chooser list alphabetically by header.
            if (ColumnListView != null)
                ColumnListView.Items.SortDescriptions.Add(new SortDescription("Header", ListSortDirection.Ascending));

            // A layout that arrived before loading was stored by SetLayout. Now that the grid is
            // loaded, SetLayout applies it instead of storing it again, and clearing Layout stops
            // it from being applied a second time.
            if (Layout != null)
            {
                SetLayout(Layout);
                Layout = null;
            }

            if (ColumnChooser != null)
            {

                // The column chooser opens on its own when no column is visible, for example when
                // no property has a usable DisplayAttribute, so the user is not left with an empty
                // grid.
                if (AnyVisibleColumns() == false)
                {
                    ColumnChooser.Visibility = Visibility.Visible;
                }
                else
                {
                    ColumnChooser.Visibility = Visibility.Collapsed;
                }
            }

            BaseViewModel?.ViewLoaded();
        }

        /// <summary>
        /// Event raised when grid data is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void GridView_DataLoaded(object sender, EventArgs e)
        {
            // The row-details toggle column is moved to position 0 once data has loaded. If this
            // runs after Grid_Loaded moved the state-image column, the toggle ends up first and
            // the image column second.
            GridViewColumn column = GridView.Columns["ToggleRowDetails"];
            if (column != null)
            {
                GridView.ReorderColumns(column.DisplayIndex, 0);
                column.IsFilterable = false;
                column.Header = "";
                column.Width = 26;
            }
        }

        /// <summary>
        /// Event raised when data context is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void Grid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Reads the control's own DataContext, not the grid's. Each change subscribes the new
            // view model's PropertyChanged and SearchChanged to this control.
            BaseViewModel = DataContext as IBaseListViewModel;
            if (BaseViewModel != null)
            {
                BaseViewModel.LayoutView = this;
                BaseViewModel.ExportView = this;
                BaseViewModel.TranslateView = this;
                BaseViewModel.ExpandView = this;
                BaseViewModel.PropertyChanged += ViewModel_PropertyChanged;
                BaseViewModel.SearchChanged += new ProgramDelegates.SearchChangedHandler(ApplySearchByText);
            }
        }

        #endregion
        #region GridEvents

        /// <summary>
        /// Event raised when grid selected cells are changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {

        }

        /// <summary>
        /// Event raised when key is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The Ctrl+N flag lives only until the next key-down. Set here, it cancels the next
            // BeginningEdit or the next text input in the editor, whichever comes first.
            ctrlN = false;

            // Keyboard.IsKeyDown reads the live keyboard state, not e.Key, so these chords are
            // found even when the modifier arrives as the event's key. Ctrl+F is marked handled so
            // it goes no further.
            if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && Keyboard.IsKeyDown(Key.F))
            {
                e.Handled = true;
            }

            if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && Keyboard.IsKeyDown(Key.N))
            {
                ctrlN = true;
            }

            // Ctrl+S commits the edit in progress, so the grid's pending cell value reaches the
            // bound item before any save command acts on it.
            if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && Keyboard.IsKeyDown(Key.S))
            {
                GridView.CommitEdit();
            }

            if (Keyboard.IsKeyDown(Key.Escape))
            {
                if (GridView.RowInEditMode != null)
                {
                    GridView.CancelEdit();
                }
            }

            // Up, Down, Enter and checkbox arrow handling apply only while the editor prepared in
            // GridView_PreparedCellForEdit has keyboard focus.
            if (selectedPresenter != null && selectedPresenter.IsKeyboardFocusWithin)
            {
                int columnIndex = GridView.Columns.IndexOf(GridView.CurrentColumn);
                int selectedItemIndex = GridView.Items.IndexOf(GridView.SelectedItem);

                // Up moves to the same column in the previous row and reopens the editor, much
                // like a spreadsheet. It is skipped for drop-down editors (which use Up
                // themselves), for empty presenters, and on row 0. With Shift held, the earlier
                // selection is saved and added back after the move, so rows build up into a
                // multi-selection.
                if (e.Key == Key.Up)
                {
                    if (selectedPresenter.Content != null && !IsDropDown(selectedPresenter) && selectedItemIndex > 0)
                    {
                        if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                        {
                            var itemsList = GridView.SelectedItems.ToList();

                            SelectCellAtIndexes(columnIndex, selectedItemIndex - 1);
                            GridView.BeginEdit();
                            foreach (var item in itemsList)
                            {
                                GridView.SelectedItems.Add(item);
                            }
                        }
                        else
                        {
                            SelectCellAtIndexes(columnIndex, selectedItemIndex - 1);
                            GridView.BeginEdit();
                        }
                        e.Handled = true;
                    }
                }
                else if (e.Key == Key.Down)
                {
                    // Down works like Up in the other direction and stops at the last row: with 10
                    // items, index 9 is not moved.
                    if (selectedPresenter.Content != null && !IsDropDown(selectedPresenter) && selectedItemIndex < GridView.Items.Count - 1)
                    {
                        if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                        {
                            var itemsList = GridView.SelectedItems.ToList();

                            SelectCellAtIndexes(columnIndex, selectedItemIndex + 1);
                            GridView.BeginEdit();
                            foreach (var item in itemsList)
                            {
                                GridView.SelectedItems.Add(item);
                            }
                        }
                        else
                        {
                            SelectCellAtIndexes(columnIndex, selectedItemIndex + 1);
                            GridView.BeginEdit();
                        }
                        e.Handled = true;
                    }
                }
                else if (e.Key == Key.Return)
                {
                    // Enter commits the edit unless a drop-down is open, in which case the key is
                    // left to the drop-down. The edge flags are also worked out again from the
                    // caret, because choosing a drop-down item can leave the caret at either end
                    // of the text.
                    if (!IsDropDownOpen(selectedPresenter))
                    {
                        GridView.CommitEdit();
                        e.Handled = true;
                    }
                    else
                    {
                        if (selectedTextBox != null)
                        {
                            if (caretPosition == 0 && selectedTextBox.SelectionLength == 0)
                            {
                                allowCellChangeLeft = true;
                            }
                            if (caretPosition == selectedTextBox.Text.Length && selectedTextBox.SelectionLength == 0)
                            {
                                allowCellChangeRight = true;
                            }
                        }
                    }
                }
                else if (selectedPresenter.Content is CheckBox)
                {
                    // Left and Right are swallowed on key-down for checkboxes; Grid_PreviewKeyUp
                    // then moves to the neighbouring editable cell.
                    if (e.Key == Key.Left || e.Key == Key.Right)
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Editor of the cell now in edit mode, and the text box found inside it, or null when the
        /// editor has none; both are replaced in GridView_PreparedCellForEdit.
        /// </summary>
        Telerik.Windows.Controls.GridView.GridViewEditorPresenter selectedPresenter = null;
        TextBox selectedTextBox = null;
        bool ctrlN = false;

        /// <summary>
        /// Event raised when cell edit is beginning
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void GridView_BeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
        {
            // Cancels one edit start that follows Ctrl+N and clears the flag, so later edits go
            // ahead normally.
            if (ctrlN)
            {
                ctrlN = false;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// True for the drop-down editors (DynamicComboBox, RadComboBox, RadDateTimePicker); a null
        /// presenter gives false.
        /// </summary>
        private bool IsDropDown(GridViewEditorPresenter presenter)
        {
            return
                presenter?.Content is DynamicComboBox ||
                presenter?.Content is RadComboBox ||
                presenter?.Content is RadDateTimePicker;
        }

        /// <summary>
        /// A DynamicComboBox is checked through its inner combo box first. Any other editor type,
        /// or a null presenter, counts as closed.
        /// </summary>
        private bool IsDropDownOpen(GridViewEditorPresenter presenter)
        {
            var dynamicComboBox = presenter?.Content as DynamicComboBox;
            RadComboBox radComboBox = dynamicComboBox?.comboBox;
            if (radComboBox != null)
            {
                return radComboBox.IsDropDownOpen;
            }

            radComboBox = presenter?.Content as RadComboBox;
            if (radComboBox != null)
            {
                return radComboBox.IsDropDownOpen;
            }

            var radDateTimePicker = presenter?.Content as RadDateTimePicker;
            if (radDateTimePicker != null)
            {
                return radDateTimePicker.IsDropDownOpen;
            }

            return false;
        }

        /// <summary>
        /// Event raised when cell is prepared for edit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void GridView_PreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            // The handlers are detached from the previous editor's text box before a new one is
            // taken, so a stale editor no longer changes the caret or edge flags.
            if (selectedTextBox != null)
            {
                selectedTextBox.SelectionChanged -= TextBox_SelectionChanged;
                selectedTextBox.PreviewTextInput -= TextBox_PreviewTextInput;
                selectedTextBox = null;
            }

            selectedPresenter = GridView.CurrentCell.Content as Telerik.Windows.Controls.GridView.GridViewEditorPresenter;
            if (selectedPresenter != null)
            {
                selectedTextBox = GetTextBox(selectedPresenter);
                if (selectedTextBox != null)
                {
                    selectedTextBox.SelectionChanged += TextBox_SelectionChanged;
                    selectedTextBox.PreviewTextInput += TextBox_PreviewTextInput;

                    // The caret starts wherever the editor put it. For example, with text "abc",
                    // caret 3 and nothing selected, left is false and right is true, so Right
                    // leaves the cell on its first key-up while Left only moves the caret. A
                    // checkbox sets both flags true. Any other editor keeps the flags and caret
                    // from before.
                    caretPosition = selectedTextBox.CaretIndex;
                    allowCellChangeLeft = (caretPosition == 0 && selectedTextBox.SelectionLength == 0);
                    allowCellChangeRight = (caretPosition == selectedTextBox.Text.Length && selectedTextBox.SelectionLength == 0);
                }
                else
                {
                    CheckBox checkBox = selectedPresenter.Content as CheckBox;
                    if (checkBox != null)
                    {
                        caretPosition = 0;
                        allowCellChangeLeft = true;
                        allowCellChangeRight = true;
                    }
                }
            }
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Swallows the character typed together with Ctrl+N, if an edit was already open, so
            // it does not go into the text box; the flag is cleared.
            if (ctrlN)
            {
                ctrlN = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// The text box is found only when the selectedPresenter field is set, whatever presenter
        /// is passed in. A plain TextBox editor is returned as is, a combo box gives its
        /// PART_EditableTextBox template part, and a date-time picker gives its RadWatermarkTextBox
        /// child.
        /// </summary>
        private TextBox GetTextBox(GridViewEditorPresenter presenter)
        {
            if (selectedPresenter != null)
            {
                var textBox = presenter?.Content as TextBox;
                if (textBox != null)
                {
                    return textBox;
                }

                var dynamicComboBox = presenter.Content as DynamicComboBox;
                RadComboBox radComboBox = dynamicComboBox?.comboBox;
                if (radComboBox == null)
                {
                    radComboBox = presenter.Content as RadComboBox;
                }

                if (radComboBox != null)
                {
                    return (TextBox)radComboBox.Template.FindName("PART_EditableTextBox", radComboBox);
                }

                var radDateTimePicker = presenter.Content as RadDateTimePicker;
                if (radDateTimePicker != null)
                {
                    return radDateTimePicker.FindChildByType<RadWatermarkTextBox>();
                }
            }

            return null;
        }

        /// <summary>
        /// Event raised when key is released
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void Grid_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Cell-to-cell moves happen on key-up, after the text box has already moved its caret
            // on key-down, so caretPosition shows where the key left it. Nothing happens unless a
            // row is being edited.
            int columnIndex = GridView.Columns.IndexOf(GridView.CurrentColumn);
            int selectedItemIndex = GridView.Items.IndexOf(GridView.SelectedItem);

            if (GridView.RowInEditMode == null)
                return;

            if (e.Key == Key.Left)
            {
                if (selectedTextBox != null)
                {
                    // Leaving a cell to the left takes two presses at the caret's start. With text
                    // "ab" and caret 1, the first Left moves the caret to 0 while the left flag is
                    // still false, so this key-up only sets the flag. The second Left then finds
                    // the flag true and moves to the previous editable cell. Checkboxes move at
                    // once.
                    if (caretPosition == 0 && !IsDropDownOpen(selectedPresenter))
                    {
                        if (allowCellChangeLeft)
                        {
                            // When no editable cell exists to the left, the search returns (-1,
                            // -1), SelectCellAtIndexes does nothing, and BeginEdit acts on the
                            // cell that is already current.
                            var cell = SearchEditableCellLeft(columnIndex, selectedItemIndex);
                            SelectCellAtIndexes(cell.Item1, cell.Item2);
                            GridView.BeginEdit();
                        }
                        else
                        {
                            allowCellChangeLeft = true;
                        }
                    }
                }
                else
                {
                    var checkBox = selectedPresenter?.Content as CheckBox;
                    if (checkBox != null)
                    {
                        var cell = SearchEditableCellLeft(columnIndex, selectedItemIndex);
                        SelectCellAtIndexes(cell.Item1, cell.Item2);
                        GridView.BeginEdit();
                    }
                }
            }
            else if (e.Key == Key.Right)
            {
                if (selectedTextBox != null)
                {
                    // Mirrors the Left case, using the caret at Text.Length and the right flag:
                    // the first press that reaches the end only arms the flag, and the next one
                    // moves.
                    if (caretPosition == selectedTextBox.Text.Length && !IsDropDownOpen(selectedPresenter))
                    {
                        if (allowCellChangeRight)
                        {
                            var cell = SearchEditableCellRight(columnIndex, selectedItemIndex);
                            SelectCellAtIndexes(cell.Item1, cell.Item2);
                            GridView.BeginEdit();
                        }
                        else
                        {
                            allowCellChangeRight = true;
                        }
                    }
                }
                else
                {
                    var checkBox = selectedPresenter?.Content as CheckBox;
                    if (checkBox != null)
                    {
                        var cell = SearchEditableCellRight(columnIndex, selectedItemIndex);
                        SelectCellAtIndexes(cell.Item1, cell.Item2);
                        GridView.BeginEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Scans leftwards from the column before the current one in the same row. If it finds
        /// nothing, it wraps to the last column of the row above. A cell counts as editable when
        /// its column is visible, not read-only and not an image column. For example, from column 0
        /// of row 3 with five columns, the scan starts in row 2 at column 4. It returns (column,
        /// row), or (-1, -1) above the first row.
        /// </summary>
        private (int, int) SearchEditableCellLeft(int columnIndex, int itemIndex)
        {
            GridViewColumn columnFound = null;
            columnIndex--;

            for (; itemIndex >= 0; itemIndex--)
            {
                for (; columnIndex >= 0; columnIndex--)
                {
                    if (GridView.Columns[columnIndex].IsVisible &&
                        !GridView.Columns[columnIndex].IsReadOnly &&
                        (GridView.Columns[columnIndex] as GridViewImageColumn) == null)
                    {
                        columnFound = GridView.Columns[columnIndex];
                        break;
                    }
                }

                if (columnFound != null)
                {
                    break;
                }

                columnIndex = GridView.Columns.Count - 1;
            }

            if (columnFound != null)
            {
                // A break leaves both loop variables at the found cell. The row is not
                // decremented, because the outer break runs before the loop's step.
                return (columnIndex, itemIndex);
            }

            return (-1, -1);
        }

        /// <summary>
        /// Same scan to the right: start at the next column, wrap to column 0 of the following row,
        /// and give (-1, -1) past the last item.
        /// </summary>
        private (int, int) SearchEditableCellRight(int columnIndex, int itemIndex)
        {
            GridViewColumn columnFound = null;
            columnIndex++;

            for (; itemIndex < GridView.Items.Count; itemIndex++)
            {
                for (; columnIndex < GridView.Columns.Count; columnIndex++)
                {
                    if (GridView.Columns[columnIndex].IsVisible &&
                        !GridView.Columns[columnIndex].IsReadOnly &&
                        (GridView.Columns[columnIndex] as GridViewImageColumn) == null)
                    {
                        columnFound = GridView.Columns[columnIndex];
                        break;
                    }
                }

                if (columnFound != null)
                {
                    break;
                }

                columnIndex = 0;
            }

            if (columnFound != null)
            {
                return (columnIndex, itemIndex);
            }

            return (-1, -1);
        }

        /// <summary>
        /// Negative indexes, as returned by a failed search, leave the selection unchanged. Current
        /// and selected items are cleared first, then the column is set before the item, so the new
        /// current cell is in the requested column.
        /// </summary>
        private void SelectCellAtIndexes(int columnIndex, int itemIndex)
        {
            if (columnIndex < 0 || itemIndex < 0)
                return;

            GridView.CurrentItem = null;
            GridView.SelectedItem = null;
            GridView.CurrentColumn = GridView.Columns[columnIndex];
            GridView.CurrentItem = GridView.Items[itemIndex];
            GridView.SelectedItem = GridView.Items[itemIndex];
        }

        /// <summary>
        /// Event raised when left mouse button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only acts while a row is being edited; at other times the grid handles clicks
            // itself. The event is not marked handled, so the grid still processes the click
            // afterwards.
            if (GridView.RowInEditMode == null)
                return;

            // A click on cell chrome rather than cell content commits the edit and stops here.
            if (!IsClickedCellValid(e))
            {
                GridView.CommitEdit();
                return;
            }

            GridViewCell clickedCell = GetClickedCell(e);
            if (clickedCell == null)
                return;

            object clickedItem = GetClickedItem(clickedCell, e);
            if (clickedItem == null)
                return;

            int selectedItemIndex = GridView.Items.IndexOf(GridView.SelectedItem);
            int clickedItemIndex = GridView.Items.IndexOf(clickedItem);

            // A click in the row already being edited is left to the grid. A click in another row
            // selects that exact cell and row and opens its editor, if the column is editable, in
            // one click.
            if (selectedItemIndex == clickedItemIndex)
                return;

            GridView.CurrentItem = null;
            GridView.SelectedItem = null;
            GridView.CurrentCellInfo = new GridViewCellInfo(clickedCell);
            GridView.SelectedCells.Add(GridView.CurrentCellInfo);

            GridView.CurrentItem = GridView.Items[clickedItemIndex];
            GridView.SelectedItem = GridView.Items[clickedItemIndex];

            if (clickedCell.Column.IsVisible &&
                !clickedCell.Column.IsReadOnly &&
                (clickedCell.Column as GridViewImageColumn) == null)
            {
                GridView.BeginEdit();
            }
        }

        /// <summary>
        /// Event raised when right mouse button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void Grid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!IsClickedCellValid(e))
            {
                GridView.CommitEdit();
                return;
            }

            GridViewCell clickedCell = GetClickedCell(e);
            if (clickedCell == null)
                return;

            object clickedItem = GetClickedItem(clickedCell, e);
            if (clickedItem == null)
                return;

            int selectedItemIndex = GridView.Items.IndexOf(GridView.SelectedItem);
            int clickeddItemIndex = GridView.Items.IndexOf(clickedItem);

            // Shift with right-click selects every row between the selected one and the clicked
            // one, inclusive. They are added starting at the selected row: selected 5 and clicked
            // 2 adds 5, 4, 3, 2. With no selected row (index -1), neither branch matches and the
            // code below runs.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                GridView.CurrentCellInfo = new GridViewCellInfo(clickedCell);
                if (selectedItemIndex > clickeddItemIndex)
                {
                    GridView.CurrentItem = null;
                    GridView.SelectedItem = null;
                    for (int i = selectedItemIndex; i >= clickeddItemIndex; i--)
                    {
                        GridView.SelectedItems.Add(GridView.Items[i]);
                    }

                    return;
                }
                else if (selectedItemIndex >= 0 && selectedItemIndex < clickeddItemIndex)
                {
                    GridView.CurrentItem = null;
                    GridView.SelectedItem = null;
                    for (int i = selectedItemIndex; i <= clickeddItemIndex; i++)
                    {
                        GridView.SelectedItems.Add(GridView.Items[i]);
                    }

                    return;
                }
            }

            // Right-clicking a row that is already selected keeps the multi-selection and moves
            // that row to position 0 of SelectedItems.
            if (GridView.SelectedItems.Contains(clickedItem))
            {
                GridView.CurrentCellInfo = new GridViewCellInfo(clickedCell);
                GridView.SelectedItems.Remove(clickedItem);
                GridView.SelectedItems.Insert(0, clickedItem);
                return;
            }

            // Right-clicking an unselected row makes it the only selected row, with the clicked
            // cell current, before the context menu opens.
            GridView.CurrentItem = null;
            GridView.SelectedItem = null;
            GridView.CurrentCellInfo = new GridViewCellInfo(clickedCell);
            GridView.SelectedCells.Add(GridView.CurrentCellInfo);

            GridView.CurrentItem = GridView.Items[clickeddItemIndex];
            GridView.SelectedItem = GridView.Items[clickeddItemIndex];
        }

        /// <summary>
        /// Checks if clicked cell position is valid, requires for click cancel before commit edit on other cell
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool IsClickedCellValid(MouseButtonEventArgs e)
        {
            // A click on a bare Grid, or on a Border nested in a Border or a
            // SelectiveScrollingGrid, counts as hitting cell or row chrome. It still counts as
            // valid when the element belongs to a CheckBox template, so checkbox clicks go
            // through.
            if (e.OriginalSource is Grid)
            {
                if ((e.OriginalSource as Grid).TemplatedParent as CheckBox == null)
                    return false;
            }

            if (e.OriginalSource is Border)
            {
                if ((e.OriginalSource as Border).Parent is Border ||
                    (e.OriginalSource as Border).Parent is SelectiveScrollingGrid)
                {
                    if ((e.OriginalSource as Border).TemplatedParent as CheckBox == null)
                        return false;
                }
            }

            return true;
        }

        private GridViewCell GetClickedCell(MouseButtonEventArgs e)
        {
            // Tries the three elements a click usually lands on inside a cell: a TextBlock whose
            // logical parent is the cell, or a ContentPresenter or Border whose templated parent
            // is the cell. Any other click target gives null.
            GridViewCell cell = (e.OriginalSource as TextBlock)?.Parent as GridViewCell;
            if (cell == null)
            {
                cell = (e.OriginalSource as ContentPresenter)?.TemplatedParent as GridViewCell;
            }

            if (cell == null)
            {
                cell = (e.OriginalSource as Border)?.TemplatedParent as GridViewCell;
            }

            return cell;
        }

        private object GetClickedItem(GridViewCell cell, MouseButtonEventArgs e)
        {
            // The row item is the cell's DataContext; if that is null, the DataContext of the
            // ContentPresenter that was clicked is used.
            object item = cell.DataContext;
            if (item == null)
            {
                item = (e.OriginalSource as ContentPresenter)?.DataContext;
            }

            return item;
        }

        /// <summary>
        /// Event raised when mouse button is released
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void Grid_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A mouse click can put the caret at either end of the text. This brings the edge
            // flags back in line with the position stored by TextBox_SelectionChanged, so the next
            // arrow key can leave the cell at once.
            if (selectedTextBox != null)
            {
                if (caretPosition == 0 && selectedTextBox.SelectionLength == 0)
                {
                    allowCellChangeLeft = true;
                }
                if (caretPosition == selectedTextBox.Text.Length && selectedTextBox.SelectionLength == 0)
                {
                    allowCellChangeRight = true;
                }
            }
        }

        /// <summary>
        /// Whether the next Left or Right key-up may move to another cell, and the caret position
        /// that Grid_PreviewKeyUp compares against the text box edges.
        /// </summary>
        private bool allowCellChangeLeft = false;
        private bool allowCellChangeRight = false;
        private int caretPosition = 0;

        /// <summary>
        /// Selection changes can only turn the flags off: moving away from an edge, or selecting
        /// any text, disarms that side. Key-up, mouse-up, Enter and edit preparation turn them back
        /// on.
        /// </summary>
        public virtual void TextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (selectedTextBox != null)
            {
                caretPosition = selectedTextBox.CaretIndex;

                if (caretPosition > 0 || selectedTextBox.SelectionLength > 0)
                {
                    allowCellChangeLeft = false;
                }
                if (caretPosition < selectedTextBox.Text.Length || selectedTextBox.SelectionLength > 0)
                {
                    allowCellChangeRight = false;
                }
            }
        }

        /// <summary>
        /// Event raised when copied
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void CopyingCellClipboardContent(object sender, GridViewCellClipboardEventArgs e)
        {
            // Only the current cell's content goes onto the clipboard, and every other selected
            // cell is cancelled. The trimmed value is kept in copyValue, with null giving an empty
            // string, and Grid_Copied then writes it to the clipboard.
            RadGridView gridView = sender as RadGridView;
            if (gridView != null)
            {
                if (gridView.CurrentCell != null)
                {
                    if (gridView.CurrentCell.Column == e.Cell.Column &&
                        gridView.CurrentCell.DataContext == e.Cell.Item)
                    {
                        e.Cancel = false;
                        string value = "";
                        if (e.Value != null)
                        {
                            value = e.Value.ToString().Trim();
                        }
                        copyValue = value;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        #endregion

        #region ViewModelEvents

        /// <summary>
        /// Listener for view model property changed event to reapply search when search text changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When the view model's SearchText changes, the search is run again with the text
            // currently in TxtFilter, not with the view model's value; nothing happens without a
            // TxtFilter.
            if (e.PropertyName == "SearchText")
            {
                if (TxtFilter == null)
                    return;

                ApplySearchByText(TxtFilter.Text);
            }
        }

        /// <summary>
        /// Event raised when search textbox is edited
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void SearchText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (TxtFilter == null)
                return;

            ApplySearchByText(TxtFilter.Text);
        }

        #endregion

        #region AdditionalEvents

        /// <summary>
        /// Event raised when selected cell is changed to retrieve copy value of newly selected cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void GridView_CurrentCellInfoChanged(object sender, GridViewCurrentCellInfoChangedEventArgs e)
        {
            if (e.NewCellInfo == null)
                return;

            // This stores the new current cell's trimmed value for the Copy menu item;
            // CopyingCellClipboardContent also sets it when a copy happens.
            copyValue = e.NewCellInfo.Item == null ? string.Empty : ((e.NewCellInfo.Column as GridViewBoundColumnBase)?.GetValueForItem(e.NewCellInfo.Item)?.ToString() ?? string.Empty).Trim();
        }

        /// <summary>
        /// Event raised when grid is copied
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void Grid_Copied(object sender, RadRoutedEventArgs e)
        {
            // Replaces whatever the grid's copy put on the clipboard with the single value kept in
            // copyValue.
            Clipboard.SetText(copyValue);
        }

        /// <summary>
        /// Event raised when right click context menu item is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void GridContextMenu_ItemClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // Menu actions are chosen by the Id set in InitializeHeaderContextMenuItems and
            // InitializeRowContextMenuItems; any other Id, including ones from sub-items, does
            // nothing.
            RadMenuItem parentMenuItem = e.OriginalSource as RadMenuItem;

            ContextMenuItem contextMenuItem = parentMenuItem.DataContext as ContextMenuItem;
            switch (contextMenuItem.Id)
            {
                case "ColumnChooser":
                    ColumnChooser.Visibility = Visibility.Visible;
                    break;
                case "HideColumn":
                    if (ClickedHeader != null && ClickedHeader.Column != null)
                        HideColumn(ClickedHeader.Column);
                    break;
                case "GroupColumn":
                    if (ClickedHeader != null && ClickedHeader.Column != null)
                        GroupContextMenu();
                    break;
                case "CopyColumn":
                    CopyColumnValue();
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Event raised group by clicked column
        /// </summary>
        public virtual void GroupContextMenu()
        {
            GroupColumn(ClickedHeader.Column);
        }

        public virtual void GroupColumn(GridViewColumn column)
        {
            // Uses the direction stored in GroupSortDirections for this column, or null when there
            // is none. Each call adds another GroupDescriptor with a row-count aggregate whose
            // caption is the translated "Rows" followed by ": ".
            ListSortDirection? sortDirection = null;
            if (GroupSortDirections.ContainsKey(column.UniqueName))
            {
                sortDirection = GroupSortDirections[column.UniqueName];
            }

            CountFunction countFunction = new CountFunction();
            countFunction.Caption = Translation.GetTranslation("Rows") + ": ";
            GroupDescriptor descriptor = new GroupDescriptor
            {
                Member = column.UniqueName,
                SortDirection = sortDirection
            };
            descriptor.AggregateFunctions.Add(countFunction);

            GridView.GroupDescriptors.Add(descriptor);
            // Asks the view model to translate again, so the new group header text is localized at
            // once.
            BaseViewModel?.Translate();
        }

        /// <summary>
        /// Event raised when context menu is opened
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void GridContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Called after opening: a click on a header shows the header items, and any other
            // target shows the row items.
            if (ClickedHeader != null)
            {
                ContextMenus.ItemsSource = HeaderContextMenuItems;
                ContextMenus.Visibility = Visibility.Visible;
            }
            else
            {
                ContextMenus.ItemsSource = RowContextMenuItems;
                ContextMenus.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Event raised when context menu is opening
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void GridContextMenu_Opening(object sender, RadRoutedEventArgs e)
        {
            // Marks the event handled when the click was not on a header, cell or row, so the menu
            // does not open over empty grid space.
            if (ClickedHeader == null && ClickedCell == null && ClickedRow == null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Event raised when checkbox in column chooser is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void ColumnChooserCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                // The column chooser list binds each checkbox to a GridViewColumn, so checking it
                // shows that column again and makes it filterable.
                GridViewColumn column = checkBox.DataContext as GridViewColumn;
                if (column != null)
                {
                    ShowColumn(column);
                }
            }
        }
        #endregion

        #region GridFunctions

        /// <summary>
        /// Initializes header context menu items
        /// </summary>
        public virtual void InitializeHeaderContextMenuItems()
        {
            ObservableCollection<ContextMenuItem> headerItems = new ObservableCollection<ContextMenuItem>();
            headerItems.Add(new ContextMenuItem { Id = "GroupColumn", OriginalText = "Group by this column" });

            // The "Column selector" item appears only when ColumnChooser was assigned before
            // InitializeGrid ran. The OriginalText values are translation keys that TranslateNow
            // turns into the Text shown.
            if (ColumnChooser != null)
            {
                headerItems.Add(new ContextMenuItem { Id = "ColumnChooser", OriginalText = "Column selector" });
            }

            headerItems.Add(new ContextMenuItem { Id = "HideColumn", OriginalText = "Hide column" });

            // Sets the field directly, so the new collection goes to the menu when
            // GridContextMenu_Opened assigns ItemsSource.
            headerContextMenuItems = headerItems;
        }

        /// <summary>
        /// Initializes row context menu items
        /// </summary>
        public virtual void InitializeRowContextMenuItems()
        {
            ObservableCollection<ContextMenuItem> rowItems = new ObservableCollection<ContextMenuItem>();
            rowItems.Add(new ContextMenuItem { Id = "CopyColumn", OriginalText = "Copy" });

            RowContextMenuItems = rowItems;
        }

        /// <summary>
        /// Sets column as visible
        /// </summary>
        /// <param name="column"></param>
        public virtual void ShowColumn(GridViewColumn column)
        {
            column.IsVisible = true;
            column.IsFilterable = true;
        }

        /// <summary>
        /// Sets column as hidden
        /// </summary>
        /// <param name="column"></param>
        public virtual void HideColumn(GridViewColumn column)
        {
            // Filters are cleared before the column is hidden, so a filter on a column the user
            // can no longer see stops limiting rows; the column also becomes non-filterable.
            column.ClearFilters();
            column.IsVisible = false;
            column.IsFilterable = false;
        }

        /// <summary>
        /// Gets bool if any grid columns are visible
        /// </summary>
        /// <returns></returns>
        public virtual bool AnyVisibleColumns()
        {
            // Stops at the first visible column; a grid with no columns gives false.
            bool visible = false;
            foreach (GridViewColumn column in GridView.Columns)
            {

                if (column.IsVisible)
                {
                    visible = true;
                    break;
                }
            }

            return visible;
        }
        #endregion

        #region Translation
        /// <summary>
        /// Called by SetLayout right after a saved layout has been loaded; it does nothing here,
        /// and a derived view can override it to act after the layout is restored.
        /// </summary>
        public virtual void SetRowCountFunction()
        {
        }

        /// <summary>
        /// Translates radgridview columns texts
        /// </summary>
        /// <param name="radGridView"></param>
        public virtual void TranslateGridViewColumns(RadGridView radGridView)
        {
            foreach (GridViewColumn column in radGridView.Columns)
            {
                if (columnsTexts.ContainsKey(column.UniqueName))
                {
                    column.Header = columnsTexts[column.UniqueName];
                }
                column.Header = Translation.GetTranslation(column.Header);
            }
        }

        /// <summary>
        /// Translates radgridview columns texts from multiple radgridviews
        /// </summary>
        /// <param name="radGrids"></param>
        public virtual void TranslateRadGrids(List<RadGridView> radGrids)
        {
            foreach (RadGridView radGridView in radGrids)
            {
                TranslateGridViewColumns(radGridView);
            }
        }

        /// <summary>
        /// Function used to translate grid manually without need to pass entire business class as translate attribute item
        /// </summary>
        public virtual void TranslateNow()
        {
            // Translates, in order, the main grid's content, the header and row menu items with
            // their sub-items, the column headers, the group count captions and the column
            // chooser.
            if (MainGrid != null)
                WPFFormTranslations.Translate(MainGrid);

            foreach (ContextMenuItem item in HeaderContextMenuItems)
            {
                item.Text = Translation.GetTranslation(item.OriginalText);
                if (item.SubItems != null && item.SubItems.Any())
                {
                    foreach (ContextMenuItem subMenuItem in item.SubItems)
                    {
                        subMenuItem.Text = Translation.GetTranslation(subMenuItem.OriginalText);
                    }
                }
            }

            foreach (ContextMenuItem item in RowContextMenuItems)
            {
                item.Text = Translation.GetTranslation(item.OriginalText);
                if (item.SubItems != null && item.SubItems.Any())
                {
                    foreach (ContextMenuItem subMenuItem in item.SubItems)
                    {
                        subMenuItem.Text = Translation.GetTranslation(subMenuItem.OriginalText);
                    }
                }
            }

            TranslateGridViewColumns(gridView);

            // Group captions set by GroupColumn or restored from a layout are rebuilt as the
            // translated "Rows" followed by ": "; non-GroupDescriptor entries are skipped.
            foreach (IGroupDescriptor item in GridView.GroupDescriptors.ToList())
            {
                GroupDescriptor groupDescriptor = item as GroupDescriptor;
                if (groupDescriptor == null)
                    continue;

                foreach (AggregateFunction function in groupDescriptor.AggregateFunctions.ToList())
                {
                    function.Caption = Translation.GetTranslation("Rows") + ": ";
                }
            }

            if (columnChooser != null)
                WPFFormTranslations.Translate(columnChooser);

            // Adds the ascending Header sort again, so the column chooser stays alphabetical after
            // headers change language; each call appends one more sort description.
            if (ColumnListView != null)
                ColumnListView.Items.SortDescriptions.Add(new SortDescription("Header", ListSortDirection.Ascending));
        }

        #endregion

        #region Search
        /// <summary>
        /// Function for searching text in grid
        /// </summary>
        /// <param name="searchText"></param>
        public virtual void ApplySearchByText(string searchText)
        {
            // Null, empty or whitespace-only text clears the search. Any other text runs the
            // grid's SearchByText command; if exactly one row remains, for example one customer
            // matches "abc", that row is selected.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                ClearSearch();
            }
            else
            {
                var command = RadGridViewCommands.SearchByText as RoutedUICommand;
                command.Execute(searchText, GridView);

                if (GridView.Items.Count == 1)
                {
                    GridView.SelectedItem = GridView.Items[0];
                }
            }
        }

        /// <summary>
        /// Function for clearing search in grid
        /// </summary>
        public virtual void ClearSearch()
        {
            // Runs the same search command with an empty string to remove the search.
            var command = RadGridViewCommands.SearchByText as RoutedUICommand;
            command.Execute("", GridView);
        }

        #endregion

        #region Layout 

        public virtual Stream GetLayout()
        {
            // Saves the grid's current columns, sorting, grouping and filters, through the
            // registered persistence providers, into a new stream that the caller receives and
            // owns.
            PersistenceManager persistenceManager = new PersistenceManager();
            return persistenceManager.Save(gridView);
        }

        public virtual void SetLayout(Stream layoutStream)
        {
            // Before the grid is loaded, the stream is only stored; Grid_Loaded passes it back
            // here once the grid exists.
            if (GridView.IsLoaded == false)
            {
                layout = layoutStream;
                return;
            }

            if (layoutStream != null)
            {
                // The position is set back to 0 so a stream that was already read or just written,
                // such as one from GetLayout, loads from its beginning.
                layoutStream.Position = 0;

                PersistenceManager manager = new PersistenceManager();
                manager.Load(GridView, layoutStream);
                SetRowCountFunction();
            }
        }
        #endregion

        #region Export

        /// <summary>
        /// Default export file name, uses the type name of the object if ListView is found replace with nothing
        /// eg. AgreementListView
        /// </summary>
        protected virtual string DefaultExportFileName
        {
            // Cuts the name at the first "ListView", so a view type called CustomerListView gives
            // "Customer". A name that starts with "ListView" (index 0) or has no "ListView" is
            // returned whole; the result is then used as a translation key.
            get
            {
                string name = this.GetType().Name;
                int index = name.IndexOf("ListView");
                if (index > 0)
                    return name.Substring(0, index);
                else
                    return name;
            }
        }

        public virtual void ExportData(ExportDataFormat format,bool grouping)
        {
            // Formats other than Excel, Pdf and Csv return without showing a dialog.
            if (format != ExportDataFormat.Excel &&
                format != ExportDataFormat.Pdf &&
                format != ExportDataFormat.Csv) return;

            // The file extension is "xlsx" for Excel; otherwise the enum name in lower case: Pdf
            // gives "pdf", Csv gives "csv".
            string extenstion = format == ExportDataFormat.Excel ? "xlsx" : format.ToString().ToLower();
            // CSV columns are separated by semicolons.
            string colDelimiter = ";";

            var radGrid = GridView;

            SaveFileDialog dialog = new SaveFileDialog()
            {
                DefaultExt = extenstion
            };

            var defName = Translation.GetTranslation(DefaultExportFileName);
            var file = Translation.GetTranslation("File");


            dialog.FileName = $"{defName}.{extenstion}";
            
            // Dialog title and file-type filter use the translated default name and the translated
            // "File" word. For example, Csv gives the filter "Csv <File> (*.csv)|*.csv".
            switch (format)
            {
                case ExportDataFormat.Excel:
                    dialog.Title = $"{defName} {Translation.GetTranslation("Export to excel")}";
                    dialog.Filter = $"Excel {file} (*.{extenstion})|*.{extenstion}";
                    break;
                case ExportDataFormat.Pdf:
                    dialog.Title = $"{defName} {Translation.GetTranslation("Export to pdf")}";
                    dialog.Filter = $"Pdf {file} (*.{extenstion})|*.{extenstion}";
                    break;
                case ExportDataFormat.Csv:
                    dialog.Title = $"{defName} {Translation.GetTranslation("Export to csv")}";
                    dialog.Filter = $"Csv {file} (*.{extenstion})|*.{extenstion}";
                    break;
            }

            if (dialog.ShowDialog().GetValueOrDefault())
            {
                // The file stream is closed by the using block before the exported file is opened
                // with its associated application; errors from starting that application are
                // ignored.
                using (Stream stream = dialog.OpenFile())
                {
                    switch (format)
                    {
                        case ExportDataFormat.Excel:
                            ExportToExcel(radGrid, stream);
                            break;
                        case ExportDataFormat.Pdf:
                            ExportToPdf(radGrid, stream);
                            break;
                        case ExportDataFormat.Csv:
                            ExportToCsv(radGrid, stream, colDelimiter);
                            break;
                    }
                }

                try
                {
                    Process.Start(dialog.FileName);
                }
                catch (Exception)
                {
                }
            }
        }

        protected virtual void ExportToExcel(RadGridView grid, Stream stream)
        {
            // Excel and PDF exports use invariant culture and include column headers. The
            // state-image column is left out, and dates get the fixed format from
            // Grid_ElementExportingToDocument.
            GridViewDocumentExportOptions format = new GridViewDocumentExportOptions
            {
                ShowColumnHeaders = true,
                Culture = System.Globalization.CultureInfo.InvariantCulture
            };

            if (grid.Columns["ObjectStateImage"] != null)
            {
                format.ExcludedColumns.Add(grid.Columns["ObjectStateImage"]);
            }


            grid.ExportToXlsx(stream, format);
        }

        protected virtual void ExportToPdf(RadGridView grid, Stream stream)
        {
            GridViewDocumentExportOptions format = new GridViewDocumentExportOptions
            {
                ShowColumnHeaders = true,
                Culture = System.Globalization.CultureInfo.InvariantCulture
            };

            if (grid.Columns["ObjectStateImage"] != null)
            {
                format.ExcludedColumns.Add(grid.Columns["ObjectStateImage"]);
            }
            
            grid.ExportToPdf(stream, format);
        }

        protected virtual void ExportToCsv(RadGridView grid, Stream stream, string columnDelimiter = ";")
        {
            GridViewCsvExportOptions options = new GridViewCsvExportOptions();
            options.ColumnDelimiter = columnDelimiter;

            options.Format = ExportFormat.Csv;
            options.ShowColumnHeaders = true;
            options.Encoding = Encoding.UTF8;

            // The handler that skips the state-image column is attached only for this export and
            // removed right after, so other exports of the same grid are not affected.
            grid.ElementExporting += CsvElementExporting;
            grid.Export(stream, options);
            grid.ElementExporting -= CsvElementExporting;
        }

        private void CsvElementExporting(object sender, GridViewElementExportingEventArgs e)
        {
            // Cancels every export element whose context is the state-image column, so neither its
            // header nor its cells appear in the CSV.
            var column = e.Context as GridViewBoundColumnBase;
            if (column != null && column.UniqueName == "ObjectStateImage")
            {
                e.Cancel = true;
                return;
            }
        }

        public virtual void SetExpanded(bool isExpanded)
        {
            // Expands or collapses both group rows and hierarchy child rows together.
            if (isExpanded)
            {
                GridView.ExpandAllGroups();
                GridView.ExpandAllHierarchyItems();
            }
            else
            {
                GridView.CollapseAllGroups();
                GridView.CollapseAllHierarchyItems();
            }
        }
        #endregion

        /// <summary>
        /// Hides columnchooser if minimum 1 column is visible
        /// </summary>
        public virtual void HideColumnChooser()
        {
            // The chooser closes only when at least one column is visible; otherwise a message box
            // is shown and the chooser stays open.
            if (AnyVisibleColumns())
            {
                ColumnChooser.Visibility = Visibility.Collapsed;
            }
            else
            {
                MessageBox.Show("Vælg mindst 1 kolonne før kolonnevælgeren lukkes.");
            }
        }

        /// <summary>
        /// Filter predicate for the column chooser list. An empty or whitespace filter keeps every
        /// item, and non-column items are kept too. A column matches when its header contains the
        /// trimmed filter text, ignoring case: a filter of " nam " matches the header "Name".
        /// </summary>
        public virtual bool Filter(object item)
        {
            if (string.IsNullOrWhiteSpace(ColumnFilter))
                return true;

            var column = item as GridViewColumn;
            if (column != null)
            {
                return column.Header.ToString().IndexOf(ColumnFilter.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;
            }

            return true;
        }

        /// <summary>
        /// Copies selected cell value
        /// </summary>
        public virtual void CopyColumnValue()
        {
            // Copies the value kept for the current cell, not the cell that was right-clicked; the
            // right-click handler makes the clicked cell current before the menu opens.
            Clipboard.SetText(copyValue);
        }

        public virtual void btnCloseColumnChooser_Click(object sender, RoutedEventArgs e)
        {
            HideColumnChooser();
        }

        public virtual void btnSelectAllColumns_Click(object sender, RoutedEventArgs e)
        {
            // Columns listed in ColumnsNotHidden are skipped, so select-all and unselect-all never
            // change the state-image or row-details columns.
            foreach (GridViewColumn column in GridView.Columns)
            {
                if (ColumnsNotHidden.Contains(column.UniqueName)) continue;

                ShowColumn(column);
            }
        }

        public virtual void btnUnselectAllColumns_Click(object sender, RoutedEventArgs e)
        {
            foreach (GridViewColumn column in GridView.Columns)
            {
                if (ColumnsNotHidden.Contains(column.UniqueName)) continue;

                HideColumn(column);
            }
        }

        public virtual void TxtFilter_ValueChanged(object sender, RadRoutedEventArgs e)
        {
            // The filter is assigned again after the text is stored, so the list view refilters
            // its columns with the new text.
            ColumnFilter = TxtFilter.Value;
            ColumnListView.Items.Filter = Filter;
        }

        #region ISupportColumnChooser
        /// <summary>
        /// Sets Columnchooser visability
        /// </summary>
        /// <param name="show"></param>
        public void SetColumnChooser(bool show)
        {
            // Needs ColumnChooser to be assigned; it is the same toggle the "Column selector" menu
            // item and HideColumnChooser use, but without the check for visible columns.
            if (show)
            {
                ColumnChooser.Visibility = Visibility.Visible;
            }
            else
            {
                ColumnChooser.Visibility = Visibility.Collapsed;
            }
        }
        #endregion


        public virtual void Dispose()
        {}
    }
}
