/*
 * Code-behind for the grid of data-exchange history rows. The constructor hands its named XAML
 * controls to the WPFGridCommonControl base before InitializeGrid runs, and the selection handler
 * copies the selected history rows to the view model taken from DataContext.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SalePricesWPF.ViewModels;
using SalePricesWPF.Presentations;


namespace SalePricesWPF.Views
{
    public partial class SalePriceDataExchangeHistoryListView : WpfControls.WPFGridCommonControl
    {
        #region Fields

        private SalePricesWPF.ViewModels.SalePriceDataExchangeHistoryListViewModel viewModel;

        #endregion


        #region Properties

        /// <summary>
        /// DataContext is cast on the first read and cached; while it is unset or of another type
        /// this returns null and the cast is retried on the next read, but once cached it is not
        /// refreshed if DataContext changes.
        /// </summary>
        public SalePricesWPF.ViewModels.SalePriceDataExchangeHistoryListViewModel ViewModel
        {
            get
            {
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as SalePricesWPF.ViewModels.SalePriceDataExchangeHistoryListViewModel;
                }
                return this.viewModel;
            }
        }

        #endregion

        #region Constructors

        public SalePriceDataExchangeHistoryListView()
        {
            this.InitializeComponent();
            // These assignments come before InitializeGrid, so the base class already holds every
            // control when that call runs.
            this.ContextMenus = this.GridContextMenu;
            this.GridView = this.listGrid;
            this.ColumnChooser = this.containerColumnChooser;
            this.ColumnListView = this.columnList;
            this.TxtFilter = this.txtFilter;
            this.InitializeGrid();
        }

        #endregion

        #region Methods

        public override void Grid_SelectedCellsChanged(object sender, Telerik.Windows.Controls.GridView.GridViewSelectedCellsChangedEventArgs e)
        {
            if (this.ViewModel == null) { return; }
            // OfType skips any selected item that is not a history row; the view model gets a new
            // list on each change, empty when nothing is selected.
            var selectedItems = this.listGrid.SelectedItems.OfType<SalePricesWPF.Presentations.SalePriceDataExchangeHistory>().ToList();
            this.ViewModel.SelectedSalePriceDataExchangeHistories = selectedItems;
        }

        #endregion

    }
}
