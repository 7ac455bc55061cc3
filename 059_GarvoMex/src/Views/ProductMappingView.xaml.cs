/*
 * Code-behind for the product mapping grid. It connects the named XAML controls to the shared grid
 * base class and routes grid row deletions through the view model instead of letting the grid
 * remove rows itself.
 */
using GarvoMex.Presentations;
using GarvoMex.ViewModels;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace GarvoMex.Views
{
    /// <summary>
    /// Interaction logic for ProductMappingView.xaml
    /// </summary>
    public partial class ProductMappingView : WpfControls.WPFGridCommonControl
    {
        private ProductMappingViewModel viewModel = null;

        /// <summary>
        /// Returns null until DataContext is a ProductMappingViewModel, then keeps that instance
        /// even if DataContext changes later.
        /// </summary>
        public ProductMappingViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as ProductMappingViewModel;
                }
                return viewModel;
            }
        }
        public ProductMappingView()
        {
            InitializeComponent();

            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            InitializeGrid();
        }

        /// <summary>
        /// Setting Cancel stops the grid from removing the row on its own, so whether the row
        /// disappears depends on DeleteProductMapping.
        /// </summary>
        private async void OnDeletingRemove(object sender, GridViewDeletingEventArgs e)
        {
            e.Cancel = true;

            bool removeRow = false;

            // Only the first of the deleted items is passed on. The as cast gives null if that
            // item is not a ZenranixProductMapping.
            if (e.Items != null && e.Items.Any())
                removeRow = await ViewModel.DeleteProductMapping(e.Items.First() as ZenranixProductMapping);
        }
    }
}
