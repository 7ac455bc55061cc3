/*
 * Shows numbers in a Telerik grid hosted by the shared WPFGridCommonControl base, which is given
 * this view's grid and context menu to drive. The constructor records each column's declared
 * header so that TranslateNow can later retranslate from those originals. When a
 * NumbersOverviewViewModel arrives as DataContext, the view registers itself as the view model's
 * translator and reacts to SearchText changes by running the grid's text search. Right-click menus
 * are rebuilt on each opening from the selected status code, and item clicks go either to column
 * operations or to view-model actions. A column chooser with its own filter box lets columns be
 * hidden and shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using WpfControls;
using WpfControls.Layout;
using System.Windows;
using NumberCentral.ViewModels;

namespace NumberCentral.Views
{
    /// <summary>
    /// Interaction logic for NumbersOverviewView.xaml
    /// </summary>
    public partial class NumbersOverviewView : WPFGridCommonControl
    {
        /// <summary>
        /// Maps each column's UniqueName to its header exactly as declared in XAML, captured before
        /// any translation, so repeated translations always start from the original text; a
        /// duplicate UniqueName would make Add throw in the constructor.
        /// </summary>
        Dictionary<string, string> headers = new Dictionary<string, string>();

        /// <summary>
        /// Stays null until a matching DataContext is set, and most handlers below dereference it
        /// without a check.
        /// </summary>
        NumbersOverviewViewModel viewModel = null;
        /// <summary>
        /// Filled by the Initialize*ContextMenuItems overrides; the row list holds every row
        /// action, and GridContextMenu_Opened picks a subset from it each time.
        /// </summary>
        private ObservableCollection<ContextMenuItem> headerContextMenuItems;
        private ObservableCollection<ContextMenuItem> rowContextMenuItems;

        public NumbersOverviewView()
        {
            InitializeComponent();

            // Hands the grid and menu to the base class so its shared grid and menu handling works
            // on this view's controls.
            GridView = numbersGrid;
            ContextMenus = NumberContextMenu;

            // Will be raised when DataContext has been set
            this.DataContextChanged += NumbersOverViewTempView_DataContextChanged;

            // Fill headers list
            foreach (GridViewColumn column in this.numbersGrid.Columns)
            {
                headers.Add(column.UniqueName, column.Header.ToString());
            }

            // Runs after the header texts are captured.
            InitializeGrid();
        }

        public override void TranslateNow()
        {
            // Translate header context menu
            foreach (var menu in HeaderContextMenuItems)
            {
                // Translating from OriginalText rather than Text keeps repeated calls from
                // translating an already translated string.
                menu.Text = Translations.Translation.GetTranslation(menu.OriginalText);
            }
            // Translate row context menu
            foreach (var menu in RowContextMenuItems)
            {
                menu.Text = Translations.Translation.GetTranslation(menu.OriginalText);
            }
            // Translate column headers
            foreach (GridViewColumn column in this.numbersGrid.Columns)
            {
                // Every grid column must have an entry in headers, or the lookup throws; this also
                // resets the Range.RangeFromStr header, which cbbStatus_SelectionChanged may have
                // changed.
                column.Header = Translations.Translation.GetTranslation(headers[column.UniqueName]);
            }
            // Translate status and networkoperator label
            viewModel.StatusLabel = Translations.Translation.GetTranslation("Status:");
            viewModel.OperatorLabel = Translations.Translation.GetTranslation("Networkoperator:");
            viewModel.CurrentCompanyLabel = Translations.Translation.GetTranslation("Show only current company");
            viewModel.RangesLabel = Translations.Translation.GetTranslation("Show as ranges");
        }

        private void SetShowAsRanges(object sender, EventArgs e)
        {
            // The range column header depends on ShowAsRanges, so the header choice is
            // re-evaluated right after the toggle.
            viewModel.ShowAsRanges = !viewModel.ShowAsRanges;
            cbbStatus_SelectionChanged(null, null);
        }

        /// <summary>
        /// With no status selected nothing changes. Any code other than 2 clears
        /// ShowOnlyCurrentCompany. The range column reads "From" only for code 6 with ranges shown;
        /// for example code 6 with ranges off, or code 1 with ranges on, gives "Number".
        /// </summary>
        private void cbbStatus_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (viewModel.SelectedStatus != null)
            {
                // Deselect show only "my" numbers if changing from stauts != 2
                if (viewModel.SelectedStatus.Code != 2)
                {
                    viewModel.ShowOnlyCurrentCompany = false;
                }
                // Show column number instead of range if query by status waiting or aging, but group by ranges
                if (viewModel.SelectedStatus.Code == 6 && viewModel.ShowAsRanges)
                {
                    numbersGrid.Columns["Range.RangeFromStr"].Header = Translations.Translation.GetTranslation("From");
                }
                else
                {
                    numbersGrid.Columns["Range.RangeFromStr"].Header = Translations.Translation.GetTranslation("Number");
                }
            }
        }

        private void cbbStatus_Loaded(object sender, RoutedEventArgs e)
        {
            // Translation runs first because TranslateNow resets the range column header; the
            // following call then puts back the status-dependent header.
            viewModel.TranslateView.TranslateNow();
            cbbStatus_SelectionChanged(null, null);
        }

        public override void InitializeRowContextMenuItems()
        {
            ObservableCollection<ContextMenuItem> rowContextMenuItems = new ObservableCollection<ContextMenuItem>();
            // Items are found later by Id, not by Text, which is why "Release" and "ReleaseAging"
            // can share the same display text.
            rowContextMenuItems.Add(new ContextMenuItem { Text = "Reserver numre", Id = "Reserve" });
            rowContextMenuItems.Add(new ContextMenuItem { Text = "Tilbagehold numre", Id = "Withhold" });
            rowContextMenuItems.Add(new ContextMenuItem { Text = "Frigiv numre", Id = "Release" });
            rowContextMenuItems.Add(new ContextMenuItem { Text = "Frigiv numre", Id = "ReleaseAging" });
            rowContextMenuItems.Add(new ContextMenuItem { Text = "Flyt Whitelabel", Id = "MoveWL" });
            rowContextMenuItems.Add(new ContextMenuItem { Text = "Opdatér til smartwatch", Id = "UpdateToSmartwatch" });
            rowContextMenuItems.Add(new ContextMenuItem { Text = "Opdatér til standard", Id = "UpdateToStandard" });

            this.rowContextMenuItems = rowContextMenuItems;
        }

        public override void InitializeHeaderContextMenuItems()
        {
            ObservableCollection<ContextMenuItem> headerContextMenuItems = new ObservableCollection<ContextMenuItem>();
            headerContextMenuItems.Add(new ContextMenuItem { Id = "GroupColumn", Text = "Gruppér efter denne kolonne" });
            headerContextMenuItems.Add(new ContextMenuItem { Id = "ColumnChooser", Text = "Kolonnevælger" });
            headerContextMenuItems.Add(new ContextMenuItem { Id = "HideColumn", Text = "Skjul kolonne" });

            this.headerContextMenuItems = headerContextMenuItems;
        }

        private void NumbersOverViewTempView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Will be raised after Initialize
            viewModel = this.DataContext as NumbersOverviewViewModel;

            if (viewModel != null)
            {
                // Lets the view model call TranslateNow on this view, as cbbStatus_Loaded does
                // through it.
                viewModel.TranslateView = this;
                viewModel.PropertyChanged += ViewModel_PropertyChanged;
            }
        }

        public void numbersGrid_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            var row = e.Row as GridViewRow;

            if (row != null)
            {
                // Show focus on row when right-clicking a row
                row.MouseRightButtonUp += row_MouseRightButtonUp;
            }

        }

        public void row_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Show focus on row when right-clicking a row
            var sendingGridRow = sender.GetType();
            // Only a sender whose exact runtime type is GridViewRow is selected; any other sender
            // is ignored.
            if (sendingGridRow.FullName == "Telerik.Windows.Controls.GridView.GridViewRow")
            {
                var rdRow = sender as Telerik.Windows.Controls.GridView.GridViewRow;
                rdRow.IsSelected = true;
            }
        }

        public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SearchText")
            {
                // Only SearchText changes are handled; other property changes are ignored here.
                DoSearchByText((sender as NumbersOverviewViewModel).SearchText);
            }
        }

        public void DoSearchByText(string searchText)
        {
            RoutedUICommand search = RadGridViewCommands.SearchByText as RoutedUICommand;
            // Runs Telerik's built-in search command against this grid, then reports how many
            // items remain after the search.
            search.Execute(searchText, this.numbersGrid);
            viewModel.SearchedRowCountText = string.Format("Antal rækker: {0}.", this.numbersGrid.Items.ItemCount);
        }

        private void numbersGrid_FilterOperatorsLoading(object sender, FilterOperatorsLoadingEventArgs e)
        {
            // Column filters start with Contains as the default operator.
            e.DefaultOperator1 = FilterOperator.Contains;
        }

        /// <summary>
        /// Reads SelectedStatus.Code before checking for a header; with no status selected the
        /// row menu is left empty.
        /// </summary>
        public override void GridContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            int statusCode = viewModel.SelectedStatus != null ? viewModel.SelectedStatus.Code : 0;

            if (ClickedHeader != null)
            {
                // Header
                this.NumberContextMenu.ItemsSource = this.headerContextMenuItems;
                this.NumberContextMenu.Visibility = Visibility.Visible;
            }
            else
            {
                // Row
                ObservableCollection<ContextMenuItem> rowMenus = new ObservableCollection<ContextMenuItem>();

                // Set context menu based on selected status
                if (statusCode == 1 || statusCode == 2)
                {
                    rowMenus.Add(this.rowContextMenuItems.Where(x => x.Id == "Withhold").SingleOrDefault());
                }

                if (statusCode == 1 || statusCode == 6)
                {
                    rowMenus.Add(this.rowContextMenuItems.Where(x => x.Id == "Reserve").SingleOrDefault());
                }

                if (statusCode == 6 || statusCode == 2)
                {
                    rowMenus.Add(this.rowContextMenuItems.Where(x => x.Id == "Release").SingleOrDefault());
                }

                if (statusCode == 4)
                {
                    rowMenus.Add(this.rowContextMenuItems.Where(x => x.Id == "ReleaseAging").SingleOrDefault());
                }

                if (statusCode == 6 || statusCode == 1)
                {
                    rowMenus.Add(this.rowContextMenuItems.Where(x => x.Id == "MoveWL").SingleOrDefault());
                }

                if (statusCode == 6 || statusCode == 1)
                {
                    rowMenus.Add(this.rowContextMenuItems.Where(x => x.Id == "UpdateToSmartwatch").SingleOrDefault());
                }

                if (statusCode == 10)
                {
                    rowMenus.Add(this.rowContextMenuItems.Where(x => x.Id == "UpdateToStandard").SingleOrDefault());
                }

                // Set data source
                this.NumberContextMenu.ItemsSource = rowMenus;
                this.NumberContextMenu.Visibility = Visibility.Visible;
            }
        }

        public override void ShowColumn(GridViewColumn column)
        {
            // Filterability follows visibility, matching HideColumn.
            column.IsVisible = true;
            column.IsFilterable = true;
        }

        public override void HideColumn(GridViewColumn column)
        {
            // Clear any active filters
            column.ClearFilters();

            column.IsVisible = false;
            column.IsFilterable = false;
        }

        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)

        {
            // Each menu item's DataContext is the ContextMenuItem bound through ItemsSource; its
            // Id picks the action, and an unknown Id does nothing.
            ContextMenuItem selectedItem = (((RoutedEventArgs)e).OriginalSource as RadMenuItem).DataContext as ContextMenuItem;

            switch (selectedItem.Id)
            {
                case "ColumnChooser":
                    this.containerColumnChooser.Visibility = Visibility.Visible;
                    break;
                case "HideColumn":
                    // Header actions only apply when a header was right-clicked; otherwise they
                    // are skipped.
                    if (ClickedHeader != null && ClickedHeader.Column != null)
                    {
                        HideColumn(ClickedHeader.Column);
                    }
                    break;
                case "GroupColumn":
                    if (ClickedHeader != null && ClickedHeader.Column != null)
                    {
                        // Each use adds another group descriptor, so grouping by a second column
                        // nests inside the existing grouping.
                        ColumnGroupDescriptor descriptor = new ColumnGroupDescriptor();
                        descriptor.Column = ClickedHeader.Column;
                        this.numbersGrid.GroupDescriptors.Add(descriptor);
                    }
                    break;
                case "Reserve":
                    // The row actions are carried out by the view model, which works from its own
                    // state; right-clicking selects the clicked row before the menu opens.
                    viewModel.ShowReserveDialog();
                    break;
                case "Withhold":
                    viewModel.WithholdNumbers();
                    break;
                case "Release":
                    viewModel.ReleaseNumbers();
                    break;
                case "ReleaseAging":
                    viewModel.ReleaseAgingNumbers();
                    break;
                case "MoveWL":
                    viewModel.MoveWhitelabel();
                    break;
                case "UpdateToSmartwatch":
                    viewModel.UpdateNumbersToSmartwatch();
                    break;
                case "UpdateToStandard":
                    viewModel.UpdateNumbersToStandard();
                    break;
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
        }

        public override bool AnyVisibleColumns()
        {
            bool visibleColumns = false;
            // Stops at the first visible column; with no columns the result is false.
            foreach (GridViewColumn column in this.numbersGrid.Columns)
            {
                if (column.IsVisible)
                {
                    visibleColumns = true;
                    break;
                }
            }
            return visibleColumns;
        }

        public override void btnCloseColumnChooser_Click(object sender, RoutedEventArgs e)
        {
            // The chooser can only be closed while at least one column is visible; otherwise a
            // message is shown and it stays open.
            if (AnyVisibleColumns())
            {
                this.containerColumnChooser.Visibility = Visibility.Collapsed;
            }
            else
            {
                MessageBox.Show("Vælg mindst 1 kolonne før kolonnevælgeren lukkes.");
            }
        }

        public override void btnUnselectAllColumns_Click(object sender, RoutedEventArgs e)
        {
            foreach (GridViewColumn column in this.numbersGrid.Columns)
            {
                // These two columns are left as they are, so if they were visible they still count
                // for AnyVisibleColumns when the chooser is closed.
                if (column.UniqueName == "ObjectStateImage" || column.UniqueName == "ToggleRowDetails")
                {
                    continue;
                }
                else
                    HideColumn(column);
            }
        }

        public override void btnSelectAllColumns_Click(object sender, RoutedEventArgs e)
        {
            foreach (GridViewColumn column in this.numbersGrid.Columns)
            {
                // Shows every column, including the two that unselect-all skips.
                ShowColumn(column);
            }
        }

        private void txtFilter_ValueChanged(object sender, RadRoutedEventArgs e)
        {
            // Re-assigning the predicate on every change makes the column list re-apply it with
            // the new text.
            this.columnList.Items.Filter = Filter;
        }

        public override bool Filter(object item)
        {
            // An empty or whitespace-only filter shows every entry.
            if (String.IsNullOrWhiteSpace(txtFilter.Value))
                return true;
            else
            {
                if (item is GridViewColumn)
                {
                    // Case-insensitive substring match on the trimmed filter text; for example
                    // "num" matches a header of "Number".
                    return (((GridViewColumn)item).Header.ToString().IndexOf(txtFilter.Value.Trim(), StringComparison.OrdinalIgnoreCase) >= 0);
                }
                return true; // Maybe no text for an item (like column) and it should be shown
            }
        }
    }
}
