/*
 * Code-behind for the invoice grid. The constructor hands the grid, context menu, column chooser
 * and filter box to the shared grid base before initializing it. The handlers forward grid events
 * to the view model found in DataContext. A selection change copies the selected invoices into the
 * view model and refreshes its row count, and on load a saved layout is applied once and the view
 * model is told the view is ready.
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
    /// Interaction logic for EconomicInvoiceListView.xaml
    /// </summary>
    public partial class EconomicInvoiceListView : WPFGridCommonControl
    {
        /// <summary>
        /// Cached on the first read of ViewModel; stays null until DataContext holds an
        /// EconomicInvoiceListViewModel.
        /// </summary>
        private EconomicInvoiceListViewModel viewModel;
        public EconomicInvoiceListView()
        {
            InitializeComponent();

            ContextMenus = GridContextMenu;
            GridView = this.listGrid;
            ColumnChooser = this.containerColumnChooser;
            TxtFilter = this.txtFilter;
            InitializeGrid();
        }
        public EconomicInvoiceListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = (this.DataContext as EconomicInvoiceListViewModel);
                }
                return viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;
            var selectedInvoices = new List<Presentation.EconomicInvoicePresentation>();
            // Only items of the invoice type are copied, and a new list is built each time, so the
            // reference changes and the setter notifies.
            foreach (var item in listGrid.SelectedItems)
            {
                if (item is Presentation.EconomicInvoicePresentation selectedInvoice)
                {
                    selectedInvoices.Add(selectedInvoice);
                }
            }
            ViewModel.SelectedInvoices = selectedInvoices;
            // The row count is refreshed here because the view model's setter does not do it.
            ViewModel.SetRowCountText();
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

            // Unlike the other handlers there is no null check, so DataContext must hold the view
            // model by the time the grid loads.
            ViewModel.ViewLoaded();

        }


        void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Deleting rows from the grid is always cancelled.
            e.Cancel = true;
        }
    }
}
