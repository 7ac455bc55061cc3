/*
 * Code-behind for a history grid built on WPFGridCommonControl. When a DDIHistoryViewModel becomes
 * the data context, the view registers itself as that view model's layout, export, translate and
 * expand handler and listens for its property changes. The grid's selection is copied into the
 * view model as a list of DDIHistory rows. An ExpandGroups change expands or collapses the groups,
 * and the column chooser buttons show, hide and filter columns. On load, any stored Layout is
 * applied once, and then the view model is told the view is ready.
 */
using DDI.Presentation;
using DDI.ViewModels.Dialogs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using WpfControls;

namespace DDI.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for DDIHistoryView.xaml
    /// </summary>
    public partial class DDIHistoryView : WPFGridCommonControl
    {
        private DDIHistoryViewModel viewModel;

        public DDIHistoryView()
        {
            InitializeComponent();

            // These base-class properties point the shared grid logic at this view's own XAML
            // controls.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;

            InitializeGrid();
        }

        public override void Grid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            viewModel = this.DataContext as DDIHistoryViewModel;
            if (viewModel != null)
            {
                viewModel.LayoutView = this;
                viewModel.ExportView = this;
                viewModel.TranslateView = this;
                viewModel.ExpandView = this;

                viewModel.PropertyChanged += ViewModel_PropertyChanged;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (viewModel == null)
            {
                return;
            }

            // A new list is built on every selection change, so an empty selection gives an empty
            // list rather than null, and any selected item that is not a DDIHistory is dropped.
            var items = new List<DDIHistory>();
            foreach (var item in this.listGrid.SelectedItems)
            {
                if (!(item is DDIHistory i))
                {
                    continue;
                }

                items.Add(i);
            }
            viewModel.SelectedHistories = items;
        }

        public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ExpandGroups")
            {
                // The view model is read again from DataContext before expanding, so SetExpanded
                // uses the value from the current context.
                viewModel = this.DataContext as DDIHistoryViewModel;
                if (viewModel == null)
                {
                    return;
                }

                SetExpanded(viewModel.ExpandGroups);
            }
        }



        private void TxtFilter_ValueChanged(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            ColumnFilter = txtFilter.Value;
            // Assigning the predicate makes the column list check its items again against the new
            // filter text.
            columnList.Items.Filter = Filter;
        }

        private void btnCloseColumnChooser_Click(object sender, RoutedEventArgs e)
        {
            HideColumnChooser();
        }

        private void btnSelectAllColumns_Click(object sender, RoutedEventArgs e)
        {
            foreach (var column in this.listGrid.Columns)
            {
                // The status image column and the row-details toggle column are skipped, so
                // select-all and unselect-all leave their visibility unchanged.
                if (column.UniqueName == "ObjectStateImage" || column.UniqueName == "ToggleRowDetails")
                    continue;
                ShowColumn(column);
            }
        }

        private void btnUnselectAllColumns_Click(object sender, RoutedEventArgs e)
        {
            foreach (var column in this.listGrid.Columns)
            {
                if (column.UniqueName == "ObjectStateImage" || column.UniqueName == "ToggleRowDetails")
                    continue;
                HideColumn(column);
            }
        }

        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            base.Grid_Loaded(sender, e);

            if (Layout != null)
            {
                this.SetLayout(Layout);
                // Clearing Layout means a later Loaded event, which WPF can raise again when the
                // control re-enters the visual tree, does not apply the same layout a second time.
                Layout = null;
            }

            viewModel.ViewLoaded();
        }

        public void WPFGridCommonControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void Button_Load_More(object sender, RoutedEventArgs e)
        {
            viewModel.LoadMoreHistory();
        }
    }
}
