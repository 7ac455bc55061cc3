/*
 * Code-behind for the reference table list grid. It passes the named XAML parts to the shared grid
 * base control and copies the grid selection into the view model. It also turns grid deletes into
 * state changes on the rows instead of letting the grid remove them.
 */
using SalePricesWPF.Presentations;
using SalePricesWPF.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Layout;

namespace SalePricesWPF.Views
{
    /// <summary>
    /// Interaction logic for SalePriceReferenceTableListView.xaml
    /// </summary>

    public partial class SalePriceReferenceTableListView : WPFGridCommonControl
    {
        private SalePriceReferenceTableListViewModel viewModel;

        public SalePriceReferenceTableListView()
        {
            InitializeComponent();
            // The named XAML parts are handed to the base control before InitializeGrid is called.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            InitializeGrid();
        }

        public SalePriceReferenceTableListViewModel ViewModel
        {
            get
            {
                // The view model is taken from DataContext on first use and cached; once found it
                // is kept even if DataContext later changes.
                if (viewModel == null)
                    viewModel = DataContext as SalePriceReferenceTableListViewModel;

                return viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;

            // Only items of the row type are copied, so anything else in the grid selection is
            // skipped.
            var selected = new List<SalePriceReferenceTable>();
            foreach (var select in listGrid.SelectedItems)
            {
                var convert = select as SalePriceReferenceTable;
                if (convert != null)
                    selected.Add(convert);
            }

            ViewModel.SelectedSalePriceReferenceTables = selected;
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Each deleted row is marked Deleted; a row with Id 0 is also removed from the view
            // model collection, while rows with an id stay in the list with their Deleted state.
            e.Items.Cast<SalePriceReferenceTable>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;

                if (m.Id == 0)
                    ViewModel.SalePriceReferenceTables.Remove(m);

                m.NotifyPropertyChanged(nameof(SalePriceReferenceTable.ObjectState));
            });

            // Cancelling stops the grid's own removal, so the collection changes above are the
            // only effect of the delete.
            e.Cancel = true;
        }
    }
}
