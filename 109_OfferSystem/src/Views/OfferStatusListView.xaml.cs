/*
 * Shows offer statuses in a grid on the shared grid base control and copies the grid's selection
 * into the bound view model. Deleting through the grid flags rows as deleted, and only rows with
 * Id 0 are also removed from the collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Input;
using OfferSystem.Presentations;
using OfferSystem.ViewModels;
using WpfControls;
using WpfControls.Layout;

namespace OfferSystem.Views
{
    public partial class OfferStatusListView : WPFGridCommonControl
    {
        public OfferStatusListViewModel ViewModel
        {
            // Cached after the first successful cast from DataContext. Until then a null result is
            // retried on each read.
            get => viewModel ??= this.DataContext as OfferStatusListViewModel;
        }
        OfferStatusListViewModel viewModel;

        public OfferStatusListView()
        {
            InitializeComponent();
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            InitializeGrid();
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel is null) return;
            List<OfferStatus> items = new();
            foreach (var item in listGrid.SelectedItems)
            {
                var theObject = item as OfferStatus;
                if (theObject is null) continue;
                items.Add(theObject);
            }
            // Rebuilt on every selection change, so an empty selection yields an empty list.
            ViewModel.SelectedOfferStatuses = items;
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Cast requires every deleted item to be an OfferStatus. An item with Id 0 is removed
            // from OfferStatuses; others remain there marked Deleted.
            e.Items.Cast<OfferStatus>().ToList()
                .ForEach(m =>
                {
                    m.ObjectState = ObjectState.Deleted;
                    if (m.Id == 0)
                    {
                        ViewModel.OfferStatuses.Remove(m);
                    }
                    m.NotifyPropertyChanged("OnDeletingChangeObjectState");
                });
            // Without this cancel, the grid would drop the rows itself and skip the flagging
            // above.
            e.Cancel = true;
        }
    }
}
