/*
 * Code-behind for a custom placeholder grid: it connects the XAML controls to the
 * WPFGridCommonControl base, pushes each selection change to the view model as a new list, and
 * replaces the grid's own delete with marking items Deleted. The view model comes lazily from
 * DataContext.
 */
using OfferSystem.Presentations;
using OfferSystem.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Layout;

namespace OfferSystem.Views
{
    /// <summary>
    /// Interaction logic for CustomPlaceholderListView.xaml
    /// </summary>
    public partial class CustomPlaceholderListView : WPFGridCommonControl
    {
        private CustomPlaceholderListViewModel viewModel;

        public CustomPlaceholderListView()
        {
            InitializeComponent();

            // These base properties must hold the controls before InitializeGrid runs.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            InitializeGrid();
        }

        public CustomPlaceholderListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    // Stays null while DataContext is not a CustomPlaceholderListViewModel, so the
                    // lookup repeats on each access until it succeeds.
                    viewModel = DataContext as CustomPlaceholderListViewModel;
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

            List<CustomPlaceholder> lst = new List<CustomPlaceholder>();
            // Only CustomPlaceholder items are kept; with nothing selected the view model receives
            // an empty list.
            foreach (var item in listGrid.SelectedItems)
            {
                CustomPlaceholder customPlaceholder = item as CustomPlaceholder;

                if (customPlaceholder == null)
                {
                    continue;
                }

                lst.Add(customPlaceholder);
            }

            ViewModel.SelectedCustomPlaceholders = lst;
        }

        void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // A record with Id 0 is dropped from the view model's collection, while any other
            // record remains with ObjectState Deleted. The ToList copy keeps that removal from
            // disturbing the loop.
            e.Items.Cast<CustomPlaceholder>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;

                if (m.Id == 0)
                {
                    ViewModel.CustomPlaceholders.Remove(m);
                }

                m.NotifyPropertyChanged("OnDeletingChangeObjectState");
            });

            // Setting Cancel leaves the rows for the code above to handle instead of the grid.
            e.Cancel = true;
        }
    }
}
