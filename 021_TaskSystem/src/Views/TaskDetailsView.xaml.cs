/*
 * Code-behind for a task details view built around the listGrid grid, a row context menu and a
 * rich text editor. The view model is read lazily from DataContext and then cached, and its
 * PropertyChanged event is subscribed once at that point so that flags turning false hide the
 * matching grid columns. Grid layouts are saved and loaded through Telerik's PersistenceManager. A
 * layout that arrives before the grid has loaded is held and applied on Loaded. Files dropped on
 * gridMain, Copy and Create new Task from the row menu, and Ctrl+N and Ctrl+Backspace in the
 * editor are all forwarded to the view model or handled here.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Telerik.Windows.Controls;
using Telerik.Windows.Persistence;
using TaskSystem.ViewModels;
using Telerik.Windows;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.RichTextBoxCommands;
using System.Windows.Input;
using Telerik.Windows.Documents.FormatProviders.Html;
using Events.Enums;
using Telerik.Windows.Controls.GridView;
using WpfControls.Layout;
using TaskSystem.Presentation;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace TaskSystem.Views
{
    /// <summary>
    /// Interaction logic for TaskDetailsView.xaml
    /// </summary>
    public partial class TaskDetailsView : UserControl, ITranslateView, ISupportLayout, ISupportExport
    {
        /// <summary>
        /// Layout stream held by SetLayout while listGrid is not yet loaded; ListGrid_Loaded
        /// applies it once and sets it back to null.
        /// </summary>
        private Stream layout;
        /// <summary>
        /// Cached view model, filled by the ViewModel getter the first time DataContext holds a
        /// TaskDetailsViewModel.
        /// </summary>
        TaskDetailsViewModel viewModel;

        /// <summary>
        /// Row menu items; InitializeRowContextMenuItems replaces this collection and TranslateNow
        /// rewrites each item's Text.
        /// </summary>
        private ObservableCollection<ContextMenuItem> rowContextMenuItems = new ObservableCollection<ContextMenuItem>();
        /// <summary>
        /// Text of the current cell's value, kept for the Copy menu item; empty when there is no
        /// bound value.
        /// </summary>
        private string copyValue = "";

        public TaskDetailsView()
        {
            this.InitializeComponent();
            this.gridMain.DataContextChanged += GridMain_DataContextChanged;
            this.listGrid.Loaded += ListGrid_Loaded;
            this.listGrid.CurrentCellInfoChanged += ListGrid_CurrentCellInfoChanged;
            this.listGrid.MouseRightButtonUp += ListGrid_MouseRightButtonUp;
            GridContextMenu.Opened += GridContextMenu_Opened;
            GridContextMenu.ItemClick += GridContextMenu_ItemClick;
            InitializeRowContextMenuItems();
            // Files dropped on gridMain are handled by OnDrop and uploaded through the view model.
            Telerik.Windows.DragDrop.DragDropManager.AddDropHandler(gridMain, OnDrop);
        }

        /// <summary>
        /// A right-click whose source is a cell's TextBlock selects that row. Clicks on any other
        /// element leave the selection as it was.
        /// </summary>
        private void ListGrid_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var visual = e.OriginalSource as FrameworkElement;
            if (visual is TextBlock)
            {
                var row = visual.ParentOfType<GridViewRow>();
                if (row != null)
                {
                    row.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Each DataContext change on gridMain registers this view for translation. Because
        /// ViewModel caches the first view model it finds, a later change still sets TranslateView
        /// on that first instance.
        /// </summary>
        private void GridMain_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel == null)
                return;

            ViewModel.TranslateView = this;
        }

        /// <summary>
        /// While DataContext is not a TaskDetailsViewModel, this returns null and tries again on
        /// the next read. Once a view model is cached, PropertyChanged is subscribed exactly once.
        /// </summary>
        public TaskDetailsViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = (this.DataContext as TaskDetailsViewModel);
                    if (viewModel != null)
                    {
                        viewModel.PropertyChanged += ViewModel_PropertyChanged;
                    }
                }

                return viewModel;
            }
        }

        /// <summary>
        /// Columns are only hidden here. When a flag turns true again, this handler does not make
        /// the column visible.
        /// </summary>
        public void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(viewModel.ShowReqeustTaskStatus))
            {
                if (ViewModel == null) return;

                // The column is looked up by name, and the handler does nothing when the grid has
                // no column with that name.
                var column = this.listGrid.Columns["ReqeustTaskStatus"];
                if (column == null) return;

                if (!ViewModel.ShowReqeustTaskStatus)
                {
                    HideColumn(column);
                }
            }

            if (e.PropertyName == nameof(viewModel.ShowCommentEmailFrom))
            {
                if (ViewModel == null) return;

                if (ViewModel.ShowCommentEmailFrom)
                {
                    return;
                }

                HideColumn("EmailFrom");

            }
        }

        /// <summary>
        /// Opens the request task linked to the clicked row. Rows whose RequestTaskId has no value
        /// do nothing.
        /// </summary>
        private async void ReqeustTaskStatus_Click(object sender, RoutedEventArgs e)
        {
            var control = sender as RadButton;
            if (control == null) return;

            var taskItem = control.DataContext as TaskItem;
            if (taskItem == null || !taskItem.RequestTaskId.HasValue)
            {
                return;
            }

            await ViewModel.OpenTask(taskItem.RequestTaskId.Value);
        }

        public void TranslateNow()
        {
            foreach (var item in rowContextMenuItems)
            {
                // Text is rebuilt from OriginalText each time, so repeated calls never translate
                // text that is already translated.
                item.Text = Translations.Translation.GetTranslation(item.OriginalText);
            }

            Translations.WPF.WPFFormTranslations.Translate(this.gridMain);
        }

        private void ListGrid_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.layout != null)
            {
                // The field is cleared before SetLayout runs, so the pending stream is applied
                // only once.
                var pending = this.layout;
                this.layout = null;
                SetLayout(pending);
            }
        }

        public Stream GetLayout()
        {
            PersistenceManager manager = new PersistenceManager();
            return manager.Save(listGrid);
        }

        /// <summary>
        /// Passing null before the grid has loaded replaces any pending layout with nothing.
        /// </summary>
        public void SetLayout(Stream layoutStream)
        {
            // Before the grid has loaded, the stream is kept in the layout field and applied once
            // the grid has loaded.
            if (!listGrid.IsLoaded)
            {
                this.layout = layoutStream;
                return;
            }

            if (layoutStream != null)
            {
                // Rewinds the stream so that loading starts at the beginning even if the stream
                // was already written or read.
                layoutStream.Position = 0;
                PersistenceManager manager = new PersistenceManager();
                manager.Load(listGrid, layoutStream);
            }
        }

        public void ExportData(ExportDataFormat format, bool grouping)
        {}

        /// <summary>
        /// Does nothing when no view model is available or the grid has no column with the given
        /// name.
        /// </summary>
        private void HideColumn(string name)
        {
            if (ViewModel == null) return;

            var column = this.listGrid.Columns[name];
            if (column == null) return;

            HideColumn(column);
        }

        /// <summary>
        /// Filters are cleared before the column is hidden, so a hidden column no longer restricts
        /// the rows shown. Filtering on it is also switched off.
        /// </summary>
        public void HideColumn(Telerik.Windows.Controls.GridViewColumn column)
        {
            column.ClearFilters();
            column.IsVisible = false;
            column.IsFilterable = false;
        }

        private void radRichTextBox_CommandExecuting(object sender, CommandExecutingEventArgs e)
        {
            if (e.Command == null)
                return;

            // Only a command whose exact type is SaveCommand is cancelled, so save is blocked
            // inside the editor; subclasses of SaveCommand are not matched.
            if (e.Command.GetType() == typeof(SaveCommand))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Starts a new comment from the row's sender address; rows with a null or empty EmailFrom
        /// are ignored.
        /// </summary>
        private void EmailFrom_Click(object sender, RoutedEventArgs e)
        {
            var control = sender as RadButton;
            if (control == null) return;

            var taskItem = control.DataContext as TaskItem;
            if (taskItem == null || string.IsNullOrEmpty(taskItem.EmailFrom))
            {
                return;
            }

            ViewModel.NewCommentEmailFrom(taskItem);
        }
        /// <summary>
        /// Drops with no effect, data that is not a DataObject, or an empty file list are ignored.
        /// Otherwise every dropped path is passed to UploadFiles as a string.
        /// </summary>
        private async void OnDrop(object sender, Telerik.Windows.DragDrop.DragEventArgs e)
        {
            if (e.Effects == DragDropEffects.None)
                return;

            var data = e.Data as DataObject;
            if (data == null)
            {
                return;
            }

            var files = data.GetFileDropList();
            if (files.Count == 0)
            {
                return;
            }
            
            var filePaths = new List<string>();

            foreach (var file in files)
            {
                filePaths.Add(file.ToString());
            }

            await ViewModel.UploadFiles(filePaths);
        }

        /// <summary>
        /// The header cell the context menu was opened on, or null when the menu was opened on
        /// anything else.
        /// </summary>
        public GridViewHeaderCell ClickedHeader
        {
            get
            {
                return this.GridContextMenu?.GetClickedElement<GridViewHeaderCell>();
            }
        }

        /// <summary>
        /// For example, a bound cell whose value is 42 sets copyValue to "42". A column that is not
        /// bound, or a cell with no item or a null value, sets it to an empty string.
        /// </summary>
        private void ListGrid_CurrentCellInfoChanged(object sender, GridViewCurrentCellInfoChangedEventArgs e)
        {
            if (e.NewCellInfo == null)
                return;

            // The current cell's value is kept, so Copy puts that value's text on the clipboard.
            var column = e.NewCellInfo.Column as GridViewBoundColumnBase;
            var value = column == null || e.NewCellInfo.Item == null ? null : column.GetValueForItem(e.NewCellInfo.Item);
            this.copyValue = value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// Menu actions are chosen by the Id set in InitializeRowContextMenuItems; an unknown Id
        /// does nothing.
        /// </summary>
        private void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            ContextMenuItem item = (e.OriginalSource as RadMenuItem).DataContext as ContextMenuItem;
            switch (item.Id)
            {
                case "CopyColumn":
                    CopyColumnValue();
                    break;
                case "NewTask":
                    CreateNewTask();
                    break;
            }
        }

        /// <summary>
        /// The menu is hidden when opened on a column header and shows the row items everywhere
        /// else.
        /// </summary>
        private void GridContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            if (this.ClickedHeader != null)
            {
                GridContextMenu.Visibility = Visibility.Collapsed;
                return;
            }

            this.GridContextMenu.ItemsSource = this.rowContextMenuItems;
            GridContextMenu.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Each Id must match a case in GridContextMenu_ItemClick. Text stays unset until
        /// TranslateNow fills it from OriginalText.
        /// </summary>
        public void InitializeRowContextMenuItems()
        {
            var itemsSource = new ObservableCollection<ContextMenuItem>();

            ContextMenuItem copy = new ContextMenuItem();
            copy.Id = "CopyColumn";
            copy.OriginalText = "Copy";
            itemsSource.Add(copy);

            ContextMenuItem newTask = new ContextMenuItem();
            newTask.Id = "NewTask";
            newTask.OriginalText = "Create new Task";
            itemsSource.Add(newTask);

            rowContextMenuItems = itemsSource;
        }

        /// <summary>
        /// Copies the value of the most recent current cell, which may differ from the row that was
        /// right-clicked.
        /// </summary>
        private void CopyColumnValue()
        {
            Clipboard.SetText(copyValue);
        }

        private void CreateNewTask()
        {
            // Creating a task needs a selected comment; without one, the menu item does nothing.
            if (ViewModel.SelectedComment == null) return;

            ViewModel.CreateNewTask();
        }

        /// <summary>
        /// Ctrl+Backspace deletes from the caret back to the start of the previous word. Ctrl+N
        /// starts a new comment. The two key checks are independent, so both actions can run in the
        /// same key press.
        /// </summary>
        private void radRichTextBox_PreviewEditorKeyDown(object sender, PreviewEditorKeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (Keyboard.IsKeyDown(Key.Back))
                {
                    DocumentPosition start = new DocumentPosition((sender as RadRichTextBox).Document);
                    DocumentPosition end = new DocumentPosition((sender as RadRichTextBox).Document);
                    start.MoveToPosition((sender as RadRichTextBox).Document.CaretPosition);
                    // Both positions start at the caret; only end moves back, and the span between
                    // them becomes the selection that is deleted.
                    end.MoveToPosition(start);

                    end.MoveToPreviousWordStart();

                    (sender as RadRichTextBox).Document.Selection.SetSelectionStart(end);
                    (sender as RadRichTextBox).Document.Selection.AddSelectionEnd(start);
                    (sender as RadRichTextBox).Delete(true);
                }

                if (Keyboard.IsKeyDown(Key.N))
                {
                    ViewModel.NewComment();
                }
            }
        }

        /// <summary>
        /// Ctrl+N anywhere in the control starts a new comment, not only inside the editor.
        /// </summary>
        private void UserControl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (Keyboard.IsKeyDown(Key.N))
                {
                    ViewModel.NewComment();
                }
            }
        }
    }
}
