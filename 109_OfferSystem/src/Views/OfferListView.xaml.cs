/*
 * Shows offers in a grid on the shared grid base control, copies the grid's selection into the
 * bound view model and sends two row menu commands to it. Deleting through the grid only flags
 * rows as deleted. The one exception is a row with Id 0, which is also taken out of the
 * collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Input;
using OfferSystem.Presentations;
using OfferSystem.ViewModels;
using WpfControls;
using WpfControls.Layout;

namespace OfferSystem.Views
{
    public partial class OfferListView : WPFGridCommonControl
    {
        public OfferSystem.ViewModels.OfferListViewModel ViewModel
        {
            // Read lazily from DataContext and cached after the first successful cast. While
            // DataContext is null or of another type, this returns null and is tried again on the
            // next read.
            get => viewModel ??= this.DataContext as OfferListViewModel;
        }
        OfferSystem.ViewModels.OfferListViewModel viewModel;

        public OfferListView()
        {
            InitializeComponent();
            // The named controls are handed to the base class before InitializeGrid runs.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            InitializeGrid();
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            // Selection changes are ignored until a view model is bound.
            if (ViewModel is null) return;
            List<Offer> items = new();
            foreach (var item in listGrid.SelectedItems)
            {
                var theObject = item as Offer;
                // Selected items that are not Offer are skipped.
                if (theObject is null) continue;
                items.Add(theObject);
            }
            // Each change replaces the previous selection with a new list. Clearing the selection
            // gives an empty list, not null.
            ViewModel.SelectedOffers = items;
        }

        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();
            // These Ids must match the cases in GridContextMenu_ItemClick.
            this.RowContextMenuItems.Add(new ContextMenuItem { Id = "OpenOrder", OriginalText = "Open Order" });
            this.RowContextMenuItems.Add(new ContextMenuItem { Id = "DownloadPDF", OriginalText = "Download PDF" });
        }

        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            base.OnContextMenuOpening(e);
        }

        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            base.GridContextMenu_ItemClick(sender, e);
            var menuItem = e.OriginalSource as RadMenuItem;
            ContextMenuItem item = menuItem.DataContext as ContextMenuItem;
            // Ids other than the two below fall through to default and do nothing here.
            switch (item.Id)
            {
                case "OpenOrder":
                    ViewModel.OpenOrder();
                    break;
                case "DownloadPDF":
                    ViewModel.DownloadPDF();
                    break;
                default:
                    break;
            }
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Cast requires every deleted item to be an Offer. An item with Id 0 is also removed
            // from the view model's Offers; others stay in it carrying the Deleted flag.
            e.Items.Cast<Offer>().ToList()
                .ForEach(m =>
                {
                    m.ObjectState = ObjectState.Deleted;
                    if (m.Id == 0)
                    {
                        ViewModel.Offers.Remove(m);
                    }
                    m.NotifyPropertyChanged("OnDeletingChangeObjectState");
                });
            // Cancelling stops the grid from removing the rows itself.
            e.Cancel = true;
        }
    }
}
