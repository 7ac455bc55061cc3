/*
 * Code-behind for the speed-dial grid, built on WPFGridCommonControl. The constructor gives the
 * named XAML elements to the base control and then initialises the grid. It replaces the
 * phone-book name column with a combo box, copies the selected rows to the view model and routes
 * two history menu items to ShowHistory. Deleting rows marks them Deleted instead of removing
 * them.
 */
using SpeedDialsWPF.Presentations;
using SpeedDialsWPF.ViewModels;
using System.ComponentModel;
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
    /// <summary>
    /// Interaction logic for SpeedDialListView
    /// </summary>
    public partial class SpeedDialListView : WPFGridCommonControl
    {
        private SpeedDialListViewModel viewModel;

        public SpeedDialListView()
        {
            InitializeComponent();
            // These base properties are all set before InitializeGrid is called below.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            InitializeGrid();
        }

        public SpeedDialListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as SpeedDialListViewModel;
                }
                return viewModel;
            }
        }

        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            PropertyDescriptor propertyDescriptor = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

            // Only the phone-book name column is replaced. The combo lists each row's PhoneBooks
            // by Name, writes the chosen Id into SpeedDialPhoneBookId and still displays
            // SpeedDialPhoneBookName.
            if (e.Column.UniqueName == "SpeedDialPhoneBookName")
            {
                DynamicComboBoxColumn<SpeedDial, int?> phoneBooksColumn = new DynamicComboBoxColumn<SpeedDial, int?>(m => m.PhoneBooks, "Name", "Id", m => m.SpeedDialPhoneBookId, true)
                {
                    DataMemberBinding = new System.Windows.Data.Binding("SpeedDialPhoneBookName"),
                    Header = propertyDescriptor.DisplayName,
                    IsReadOnly = propertyDescriptor.IsReadOnly,
                };
                // The change handler is attached only to an editable column. If ViewModel is still
                // null when columns are generated, no handler is attached.
                if (phoneBooksColumn.IsReadOnly == false && ViewModel != null)
                {
                    phoneBooksColumn.SelectionChanged += ViewModel.SpeedDialPhoneBookChanged;
                }
                e.Column = phoneBooksColumn;
            }

            // The base handling runs for every column, including the replacement.
            base.AutoGeneratingColumn(sender, e);
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null) { return; }

            // The view model receives a new list each time, with any items that are not SpeedDial
            // dropped.
            ViewModel.SelectedSpeedDials = listGrid.SelectedItems.OfType<SpeedDial>().ToList();
        }

        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();
            RowContextMenuItems.Add(new ContextMenuItem { Id = "ShowHistory", OriginalText = "Show History" });
            RowContextMenuItems.Add(new ContextMenuItem { Id = "ShowOldHistory", OriginalText = "Show History (Old)" });
        }

        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            // The base menu items are handled first, and then this view's own Ids are matched.
            base.GridContextMenu_ItemClick(sender, e);
            RadMenuItem selectedMenuItem = e.OriginalSource as RadMenuItem;
            ContextMenuItem selectedContextMenuItem = (selectedMenuItem as FrameworkElement).DataContext as ContextMenuItem;
            switch (selectedContextMenuItem.Id)
            {
                case "ShowHistory":
                    // false asks for the current history and true for the old one.
                    ViewModel.ShowHistory(false);
                    break;

                case "ShowOldHistory":
                    ViewModel.ShowHistory(true);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Set ObjectState to Deleted in stead of removing entities from list
        /// </summary>
        /// <param name="sender">Actual object source</param>
        /// <param name="e">Event arguments</param>
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // ToList takes a copy of the selected items before the loop starts changing
            // SpeedDials.
            e.Items.Cast<SpeedDial>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                // A row with Id 0 has never been saved, so it is removed outright. A row with Id
                // 42 stays in the list, marked Deleted.
                if (m.Id == 0) { ViewModel.SpeedDials.Remove(m); }
            });
            // Cancelling stops the grid from removing rows itself, so saved rows remain for the
            // view model to process as deletions.
            e.Cancel = true;
        }
    }
}
