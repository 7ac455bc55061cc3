/*
 * Code-behind for a grid that lists placeholders. The constructor hands the generated grid,
 * context menu, column chooser, column list and filter box to the WPFGridCommonControl base before
 * InitializeGrid runs. Selection changes are copied into the view model as a list of
 * Presentations.Placeholder. Deletes from the grid become ObjectState changes instead of removals.
 */
using OfferSystem.ViewModels;
using System.Linq;
using System.Collections.Generic;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using WpfControls;
using OfferSystem.Presentations;
using WpfControls.Layout;

namespace OfferSystem.Views
{
    /// <summary>
    /// Interaction logic for PlaceholderListView.xaml
    /// </summary>
    public partial class PlaceholderListView : WPFGridCommonControl
    {
        PlaceholderListViewModel viewModel;
        public PlaceholderListView()
        {
            InitializeComponent();
            // These five assignments come before InitializeGrid, so the base already holds every
            // control when it is called.
            this.ContextMenus = GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = txtFilter;
            InitializeGrid();
        }
        public PlaceholderListViewModel ViewModel
        {
            get
            {
                // The first non-null DataContext is cached, and a later DataContext change does
                // not replace it.
                if (viewModel == null)
                {
                    viewModel = this.DataContext as PlaceholderListViewModel;
                }
                return viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;
            // A new list is built on each change, so an empty selection gives an empty list, never
            // null, and rows of other types are skipped.
            var elements = new List<Presentations.Placeholder>();
            foreach (var e1 in listGrid.SelectedItems)
            {
                var r = e1 as Presentations.Placeholder;
                if (r == null)
                    continue;
                elements.Add(r);
            }
            ViewModel.SelectedPlaceholders = elements;
        }

        /// <summary>
        /// Persisted rows are only marked Deleted so a later save can delete them. Unsaved rows (Id
        /// 0) are also taken out of the collection at once.
        /// </summary>
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            e.Items.Cast<Presentations.Placeholder>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                if (m.Id == 0) ViewModel.Placeholders.Remove(m);
                m.NotifyPropertyChanged(nameof(Presentations.Placeholder.ObjectState));
            });
            e.Cancel = true;
        }
    }
}
