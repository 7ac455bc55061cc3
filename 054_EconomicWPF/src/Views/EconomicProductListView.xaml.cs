/*
 * Code-behind for the product grid. The constructor hands the grid, context menu, column chooser
 * and filter box to the shared grid base before initializing it. The handlers forward grid events
 * to the view model found in DataContext. A selection change copies the selected products into the
 * view model, and on load a saved layout is applied once and the view model is told the view is
 * ready.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using EconomicWPF.ViewModels;
using System.ComponentModel.Design.Serialization;
using Telerik.Windows.Data;
using Telerik.Windows.Controls;

namespace EconomicWPF.Views
{
    /// <summary>
    /// Interaction logic for EconomicProductListView.xaml
    /// </summary>
    public partial class EconomicProductListView : WPFGridCommonControl
    {
        /// <summary>
        /// Cached on the first read of ViewModel; stays null until DataContext holds an
        /// EconomicProductListViewModel.
        /// </summary>
        private EconomicProductListViewModel viewModel;
        public EconomicProductListView()
        {
            InitializeComponent();

            ContextMenus = GridContextMenu;
            GridView = this.listGrid;
            ColumnChooser = this.containerColumnChooser;
            TxtFilter = this.txtFilter;
            InitializeGrid();
        }
        public EconomicProductListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = (this.DataContext as EconomicProductListViewModel);
                }
                return viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;
            var selectedProducts = new List<Presentation.EconomicProductPresentation>();
            // Only items of the product type are copied, and a new list is built each time, so the
            // reference changes and the setter notifies.
            foreach (var item in listGrid.SelectedItems)
            {
                if (item is Presentation.EconomicProductPresentation selectedProduct)
                {
                    selectedProducts.Add(selectedProduct);
                }
            }
            // Only the selection is passed on; no row count text is refreshed here.
            ViewModel.SelectedProducts = selectedProducts;
        }
        public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.ExpandGroups):
                    // Only ExpandGroups changes are acted on; other property names are ignored.
                    if (ViewModel == null)
                        return;
                    this.SetExpanded(ViewModel.ExpandGroups);
                    break;
            }
        }

        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            base.Grid_Loaded(sender, e);

            // The chooser's column list is sorted by header text.
            columnList.Items.SortDescriptions.Add(new SortDescription("Header", System.ComponentModel.ListSortDirection.Ascending));

            if (Layout != null)
            {
                SetLayout(Layout);
                // The layout is cleared after use, so a later load event does not apply it again.
                Layout = null;
            }
            // If no column is visible, the chooser is shown so some can be picked.
            if (!AnyVisibleColumns())
                ColumnChooser.Visibility = Visibility.Visible;

            // There is no null check here, so DataContext must hold the view model by the time the
            // grid loads.
            ViewModel.ViewLoaded();

        }


        void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Deleting rows from the grid is always cancelled.
            e.Cancel = true;
        }
    }
}
