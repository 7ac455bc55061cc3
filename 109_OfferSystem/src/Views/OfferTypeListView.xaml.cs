/*
 * Code-behind for a grid of offer types that passes selection and delete events to its view model,
 * which it takes lazily from DataContext. The constructor hands the XAML's controls to inherited
 * properties before InitializeGrid runs.
 */
using AutoMapper;
using OfferSystem.Presentations;
using OfferSystem.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WPFDialogs;
using WpfControls.Controls;

namespace OfferSystem.Views
{
    /// <summary>
    /// Interaction logic for OfferTypeListView.xaml
    /// </summary>
    public partial class OfferTypeListView
    {
        private OfferTypeListViewModel viewModel;
        public OfferTypeListView()
        {
            InitializeComponent();
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;
            InitializeGrid();
        }
        public OfferTypeListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    // Cached once the cast succeeds; until then, each call retries and may return
                    // null.
                    viewModel = DataContext as OfferTypeListViewModel;
                }
                return viewModel;
            }
        }
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }
            // Non-OfferType selected items are skipped, and an empty list is passed when none
            // remain.
            var offerTypes = new List<OfferType>();
            foreach (var item in listGrid.SelectedItems)
            {
                if (!(item is OfferType offerType))
                {
                    continue;
                }

                offerTypes.Add(offerType);
            }
            ViewModel.SelectedOfferTypes = offerTypes;
        }
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            e.Items.Cast<OfferType>().ToList().ForEach(m => {
                // Every deleted item is marked Deleted first, whether or not it is later removed.
                m.ObjectState = WpfControls.Layout.ObjectState.Deleted;
                // An Id of 0 marks a row never saved, so it leaves the collection; an item with Id
                // 5 stays in place with state Deleted.
                if (m.Id == 0)
                {
                    ViewModel.OfferTypes.Remove(m);
                }
                m.NotifyPropertyChanged("OnDeletingChangeObjectState");
            });
            // Cancelling keeps the grid from removing the rows itself.
            e.Cancel = true;
        }
    }
}
