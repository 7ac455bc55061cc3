/*
 * Hosts a grid of MobileHistory rows on top of WPFGridCommonControl. The constructor hands the
 * grid, context menu, column chooser and filter box to the base class before calling
 * InitializeGrid. The view model is taken lazily from DataContext. Grid selection is pushed to it
 * as a list of histories, a change to its ExpandGroups drives group expansion, and grid load
 * applies any pending layout before calling ViewLoaded.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Reseller.Presentations;
using Reseller.ViewModels.Dialogs;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using WpfControls;

namespace Reseller.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for MobileHistoryView.xaml
    /// </summary>
    public partial class MobileHistoryView : WPFGridCommonControl
    {
        public MobileHistoryView()
        {
            InitializeComponent();

            base.ContextMenus = GridContextMenu;
            base.GridView = listGrid;
            base.ColumnChooser = containerColumnChooser;
            base.TxtFilter = txtFilter;
            InitializeGrid();
        }

        private MobileHistoryViewModel viewModel;
        public MobileHistoryViewModel ViewModel
        {
            get 
            {
                // The cast result is cached once it succeeds; a null result is retried on the next
                // read, but a later change of DataContext is not picked up.
                if (viewModel == null)
                {
                    viewModel = this.DataContext as MobileHistoryViewModel;
                    
                }
                return viewModel;
            }
        }


        #region Handlers
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            // The field, not the property, is checked here, so selection changes are ignored until
            // ViewModel has been read at least once.
            if (viewModel == null) return;

            var selectedItems = new List<MobileHistory>();
            // Items that are not MobileHistory are skipped; for example, three selected items of
            // which two are histories yield a new list of two, which replaces SelectedHistories.
            foreach (var item in (System.Collections.ObjectModel.ObservableCollection<object>)listGrid.SelectedItems)
            {
                if (item is not MobileHistory mobileHistory) continue;
                
                selectedItems.Add(mobileHistory);
            }
            ViewModel.SelectedHistories = selectedItems;
        }

        #endregion

        public override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.ExpandGroups))
            {
                if (ViewModel == null) return;

                SetExpanded(ViewModel.ExpandGroups);
            }
        }
        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            base.Grid_Loaded(sender, e);
            // A pending layout is applied once and then cleared, so a later load of the grid does
            // not apply it again.
            if (base.Layout != null)
            {
                SetLayout(base.Layout);
                base.Layout = null;
            }
            ViewModel.ViewLoaded();
        }
    }
}
