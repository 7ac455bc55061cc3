/*
 * Code-behind for the contact-person grid, built on a WPFGridCommonControl that is handed the
 * grid, context menu, column chooser and filter box. It passes grid selection into the view model
 * and applies a pending layout once on load. It also cancels the grid's own delete and add,
 * routing those edits through the view model's ContactPersons and ObjectState instead. Deleted
 * rows stay listed as Deleted, and new rows are added as Added with Id 0.
 */
using CommonDTO;
using CompanyWPF.Presentation;
using CompanyWPF.ViewModels;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CompanyWPF.Views
{
    /// <summary>
    /// Interaction logic for CompanyContactPersonListView.xaml
    /// </summary>
    public partial class CompanyContactPersonListView : WpfControls.WPFGridCommonControl
    {
        private ViewModels.CompanyContactPersonListViewModel viewModel;
        public CompanyContactPersonListView()
        {
            InitializeComponent();

            this.ContextMenus = this.GridContextMenu;
            this.GridView = this.listGrid;
            this.ColumnChooser = this.containerColumnChooser;
            this.TxtFilter = this.txtFilter;
            this.InitializeGrid();
        }

        public CompanyContactPersonListViewModel ViewModel
        {
            get
            {
                // The view model is fetched lazily from DataContext and cached. The result is null
                // while DataContext is unset or holds another type, and it is not refreshed later.
                if (viewModel is null)
                {
                    viewModel = DataContext as CompanyContactPersonListViewModel;
                }
                return viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, Telerik.Windows.Controls.GridView.GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel is null)
            {
                return;
            }
            // A new list on each change makes the view model's reference check raise a
            // notification. Selected items that are not ContactPerson are skipped.
            var items = new List<ContactPerson>();
            foreach (var item in listGrid.SelectedItems)
            {
                if (!(item is ContactPerson m))
                {
                    continue;
                }
                items.Add(m);
            }
            ViewModel.SelectedContactPersons = items;
        }

        public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof is resolved at compile time, so this comparison is valid even when ViewModel
            // is null.
            if (e.PropertyName == nameof(ViewModel.ExpandGroups))
            {
                if (ViewModel is null)
                {
                    return;
                }
                SetExpanded(ViewModel.ExpandGroups);
            }
        }

        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            base.Grid_Loaded(sender, e);
            columnList.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Header", System.ComponentModel.ListSortDirection.Ascending));

            // The pending layout is applied once and then cleared, so a later Loaded does not
            // reapply it.
            if (this.Layout != null)
            {
                SetLayout(this.Layout);
                this.Layout = null;
            }
            // With no visible columns, the column chooser is shown so a column can be picked.
            if (!AnyVisibleColumns())
                this.ColumnChooser.Visibility = Visibility.Visible;

            ViewModel.ViewLoaded();
        }

        private void OnDeletingChangeObjectState(object sender, Telerik.Windows.Controls.GridViewDeletingEventArgs e)
        {
            e.Items.Cast<ContactPerson>().ToList().ForEach(m =>
            {
                // Stored rows stay in the collection marked Deleted until SaveData removes them on
                // the server. Unsaved rows with Id 0 are simply removed, since there is nothing to
                // delete.
                m.ObjectState = WpfControls.Layout.ObjectState.Deleted;
                if (m.Id == 0) ViewModel.ContactPersons.Remove(m);
            });

            // Cancelling stops the grid from removing the items itself.
            e.Cancel = true;
        }

        private void listGrid_AddingNewDataItem(object sender, Telerik.Windows.Controls.GridView.GridViewAddingNewEventArgs e)
        {
            // The row matches what HandleNewEvent creates. The grid's own new item is cancelled,
            // so the row exists only in ContactPersons.
            ViewModel.ContactPersons.Add(new Presentation.ContactPerson()
            {
                Id = 0,
                ObjectState = WpfControls.Layout.ObjectState.Added,
                CompanyId = this.ViewModel.CompanyId
            });
            
            e.Cancel = true;
        }
    }
}
