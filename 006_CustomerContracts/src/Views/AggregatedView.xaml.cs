using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using CustomerContracts.Model;
using CustomerContracts.ViewModels;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.Primitives;
using WpfControls;

namespace CustomerContracts.Views
{
    public partial class AggregatedView : WpfControls.WPFGridCommonControl
    {
        private AggregatedViewModel viewModel;
        /// <summary>
        /// Cached lazily: while DataContext is not this type it is retried on each access, but once
        /// found, later DataContext changes are not seen.
        /// </summary>
        public AggregatedViewModel ViewModel => viewModel ??= DataContext as AggregatedViewModel;
        /// <summary>
        /// Column unique name to header text, keeping the first header seen for each name.
        /// </summary>
        private readonly Dictionary<string, string> summaryColumnsTexts = new();
        public AggregatedView()
        {
            InitializeComponent();
            // Base-class properties are set before InitializeGrid runs.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            TxtFilter = txtFilter;

            InitializeGrid();
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;

            List<AggregatedGroup> selection = new();
            // Items that are not AggregatedGroup are skipped; each change replaces the previous
            // selection with a new list, which is empty when nothing is selected.
            foreach (var item in listGrid.SelectedItems)
            {
                if (item is not AggregatedGroup row)
                    continue;
                selection.Add(row);
            }
            ViewModel.SelectedAggregateds = selection;
        }

        public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.ExpandGroups))
            {
                if (ViewModel == null)
                    return;

                SetExpanded(ViewModel.ExpandGroups);
            }
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Every delete raised by the grid is cancelled, so rows never leave it this way.
            e.Cancel = true;
        }
        

        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            columnList.Items.SortDescriptions.Add(new SortDescription("Header", ListSortDirection.Ascending));

            if (Layout != null)
            {
                // The layout is cleared after being applied, so a later load does not apply it
                // again.
                SetLayout(Layout);
                Layout = null;
            }

            // With no visible columns the grid would be blank, so the chooser is shown to let
            // columns be picked.
            if (!AnyVisibleColumns())
                ColumnChooser.Visibility = Visibility.Visible;

            ViewModel.ViewLoaded();
        }

        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            base.AutoGeneratingColumn(sender, e);

            // The guard keeps Dictionary.Add from throwing when a column with the same name is
            // generated again.
            if (!summaryColumnsTexts.ContainsKey(e.Column.UniqueName))
            {
                summaryColumnsTexts.Add(e.Column.UniqueName, e.Column.Header.ToString());
            }
        }
    }
}
