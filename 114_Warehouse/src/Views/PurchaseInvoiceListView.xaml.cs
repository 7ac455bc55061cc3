/*
 * Code-behind for a purchase-invoice grid whose rows expand into detail content. After
 * InitializeComponent it hands its XAML controls to the WPFGridCommonControl base and adds a
 * row-details toggle column. As the main grid generates columns, it swaps PurchaseOrderType for a
 * converted read-only "Type" column and hides a fixed set of bookkeeping columns. Detail grids
 * swap Product for a column that maps ids to names through the view model's Products. Detail grids
 * and sub-layouts register themselves in two lists when they load, and the TranslateNow override
 * walks those lists before deferring to the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Warehouse.ViewModels;
using WpfControls;

namespace Warehouse.Views
{
    /// <summary>
    /// Interaction logic for PurchaseInvoiceListView.xaml
    /// </summary>
    public partial class PurchaseInvoiceListView : WPFGridCommonControl
    {
        /// <summary>
        /// Detail RadGridViews, collected by invoiceGrid_Loaded as row details load, so
        /// TranslateNow can translate them again later.
        /// </summary>
        private List<RadGridView> radGrids;
        /// <summary>
        /// Plain Grid layouts from the row details, gathered by subGrid_Loaded for later
        /// retranslation.
        /// </summary>
        private List<Grid> grids;
        private PurchaseInvoiceListViewModel viewModel;

        /// <summary>
        /// Unique column names hidden when the main grid auto-generates them; the default HashSet
        /// comparer makes the match exact and case-sensitive.
        /// </summary>
        HashSet<string> defaultHiddenColumns = new HashSet<string>()
        {
            "ID",
            "Created",
            "CreatedUser",
            "LastEditUser",
            "LastEdit",
            "PurchaseOrderTypeEnum",
            "ReturnReferenceId"
        };

        public PurchaseInvoiceListView()
        {
            InitializeComponent();

            // Named XAML controls exist only after InitializeComponent, so they are handed to the
            // base class here.
            base.ContextMenus = GridContextMenu;
            base.GridView = listGrid;
            base.MainGrid = mainGrid;
            base.ColumnChooser = containerColumnChooser;
            base.ColumnListView = columnList;
            base.TxtFilter = txtFilter;

            this.listGrid.Columns.Add(new GridViewToggleRowDetailsColumn
            {
                UniqueName = "ToggleRowDetails"
            });

            InitializeGrid();

            // Lists the toggle column in the base class's ColumnsNotHidden collection, using the
            // same unique name given above.
            base.ColumnsNotHidden.Add("ToggleRowDetails");
            // Both lists start empty and fill only as Loaded events fire for row-detail content.
            radGrids = new List<RadGridView>();
            grids = new List<Grid>();
        }

        public PurchaseInvoiceListViewModel ViewModel
        {
            get
            {
                // The DataContext cast is cached once it succeeds. While DataContext is not a
                // PurchaseInvoiceListViewModel, this returns null and retries on the next read. A
                // later DataContext change is not picked up.
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as PurchaseInvoiceListViewModel;
                }

                return this.viewModel;
            }
        }

        private void PurchaseOrdersGrid_AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            // The generated PurchaseOrderType column is cancelled, and a read-only "Type" column
            // using PurchaseOrderTypeConverter is added in its place.
            if (e.Column is GridViewDataColumn dataColumn && dataColumn.DataMemberBinding?.Path?.Path == "PurchaseOrderType")
            {
                e.Cancel = true;

                GridViewDataColumn newColumn = new GridViewDataColumn
                {
                    Header = "Type",
                    DataMemberBinding = new System.Windows.Data.Binding("PurchaseOrderType")
                    {
                        Converter = new Converters.PurchaseOrderTypeConverter()
                    },
                    IsReadOnly = true
                };

                ((RadGridView)sender).Columns.Add(newColumn);
            }

            // The hide check reads the UniqueName of the generated column, even a cancelled one.
            // Every generated column also passes through the base handler and triggers a base
            // retranslation.
            if (defaultHiddenColumns.Contains(e.Column.UniqueName)) e.Column.IsVisible = false;
            base.AutoGeneratingColumn(sender, e);
            base.TranslateNow();
        }
        private void invoiceGrid_Loaded(object sender, RoutedEventArgs e)
        {
            RadGridView grid = sender as RadGridView;
            // Each detail grid has its columns translated as soon as it loads, then is kept for
            // later passes.
            if (grid is not null)
            {
                base.TranslateGridViewColumns(grid);
                radGrids.Add(grid);
            }
        }
        public override void TranslateNow()
        {
            foreach (Grid item in grids) Translations.WPF.WPFFormTranslations.Translate(item);
            if (radGrids is not null && radGrids.Count > 1) base.TranslateRadGrids(radGrids);
            base.TranslateNow();
        }

        private void InvoiceLines_AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            // The Product column is replaced by one that shows names through
            // ProductIdToNameConverter. ViewModel.Products is read here, so DataContext must
            // already be the view model when detail grids generate columns.
            if (e.Column is GridViewDataColumn dataColumn && dataColumn.DataMemberBinding?.Path?.Path == "Product")
            {
                e.Cancel = true;

                GridViewDataColumn newColumn = new GridViewDataColumn
                {
                    Header = "Product",
                    DataMemberBinding = new System.Windows.Data.Binding("Product")
                    {
                        Converter = new Converters.ProductIdToNameConverter(),
                        ConverterParameter = ViewModel.Products
                    },
                    IsReadOnly = true
                };

                ((RadGridView)sender).Columns.Add(newColumn);
            }
            base.AutoGeneratingColumn(sender, e);
        }
        private void subGrid_Loaded(object sender, RoutedEventArgs e)
        {
            Grid grid = sender as Grid;
            if (grid is not null)
            {
                // Each sub-layout is translated when it loads and kept so TranslateNow can repeat
                // it.
                Translations.WPF.WPFFormTranslations.Translate(grid);
                grids.Add(grid);
            }

        }
    }
}
