/*
 * Code-behind for the storage card list. It gives the XAML grid and its helper controls to the
 * WPFGridCommonControl base and adds a row-details toggle column before InitializeGrid runs. A
 * lazily cast, cached ViewModel property exposes the DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Warehouse.ViewModels;
using WpfControls;

namespace Warehouse.Views
{
    /// <summary>
    /// Interaction logic for StorageCardListView.xaml
    /// </summary>
    public partial class StorageCardListView : WPFGridCommonControl
    {
        private StorageCardListViewModel viewModel;
        public StorageCardListView()
        {
            InitializeComponent();

            base.ContextMenus = GridContextMenu;
            base.GridView = listGrid;
            base.ColumnChooser = containerColumnChooser;
            base.ColumnListView = columnList;
            base.TxtFilter = txtFilter;

            // The toggle column is added before InitializeGrid, so it is already in
            // listGrid.Columns when that call runs.
            this.listGrid.Columns.Add(new GridViewToggleRowDetailsColumn
            {
                UniqueName = "ToggleRowDetails"
            });

            InitializeGrid();
        }
        public StorageCardListViewModel ViewModel
        {
            get
            {
                if (this.viewModel == null)
                {
                    // Returns null, and retries on the next read, until DataContext is a
                    // StorageCardListViewModel. After that, the first match stays cached.
                    this.viewModel = this.DataContext as StorageCardListViewModel;
                }

                return this.viewModel;
            }
        }

    }
}
