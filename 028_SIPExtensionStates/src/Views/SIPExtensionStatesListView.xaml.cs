/*
 * Code-behind for the SIP extension state grid. It hands its grid, context menu, column chooser
 * and filter box to the common grid base before InitializeGrid runs, and it feeds the grid's
 * selection to the view model. It also adds history entries to the row context menu. Deleting in
 * the grid only flags rows, and the removal on the server is left to the view model's SaveData.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SIPExtensionStates.ViewModels;
using SIPExtensionStates.Presentation;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Layout;
using Translations;

namespace SIPExtensionStates.Views
{
    /// <summary>
    /// Interaction logic for SIPExtensionStatesListView.xaml
    /// </summary>
    public partial class SIPExtensionStatesListView : WPFGridCommonControl
    {

        private SIPExtensionStatesListViewModel viewModel;

        public SIPExtensionStatesListView()
        {
            InitializeComponent();
            this.ContextMenus = GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = txtFilter;
            InitializeGrid();
        }

        public SIPExtensionStatesListViewModel ViewModel
        {
            get
            {
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as SIPExtensionStatesListViewModel;
                }
                return this.viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null) return;
            List<SIPExtensionState> list = new List<SIPExtensionState>();
            // Builds a new list on each change and keeps only SIPExtensionState items, so the view
            // model's setter sees a new instance and updates the row count.
            foreach (object item in (System.Collections.ObjectModel.ObservableCollection<object>)listGrid.SelectedItems)
            {
                if (!(item is SIPExtensionState m)) continue;
                list.Add(m);
            }
            ViewModel.SelectedSIPExtensionStates = list;
        }

        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            #region " ForceWLInvoice column by Wloperator"
            // The ForceWLInvoice column is generated only for operator id 1; for any other
            // operator it is cancelled before the base handler runs.
            if (e.Column.UniqueName == "ForceWLInvoice")
            {
                if (ViewModel.WloperatorId != 1)
                    e.Cancel = true;
            }
            #endregion

            base.AutoGeneratingColumn(sender, e);
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Rows are flagged Deleted instead of removed so SaveData deletes them on the server.
            // Rows with Id 0 were never saved, so they are dropped from the collection directly.
            // Cancelling stops the grid from removing the saved rows itself.
            e.Items.Cast<SIPExtensionState>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                if (m.Id == 0)
                {
                    ViewModel.SIPExtensionStates.Remove(m);
                }
                m.NotifyPropertyChanged("OnDeletingChangeObjectState");
            });
            e.Cancel = true;
        }

        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();
            // These Ids are the values matched in GridContextMenu_ItemClick.
            this.RowContextMenuItems.Add(new ContextMenuItem { Id = "ShowHistory", OriginalText = Translation.GetTranslation("Show History") });
            this.RowContextMenuItems.Add(new ContextMenuItem { Id = "ShowHistoryOld", OriginalText = Translation.GetTranslation("Show History (Old)") });
        }

        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            // The base handler runs first; the two history entries then open the paged history
            // dialog or the general history dialog for the selected row.
            base.GridContextMenu_ItemClick(sender, e);
            var contextMenu = (e.OriginalSource as RadMenuItem).DataContext as ContextMenuItem;
            switch (contextMenu.Id)
            {
                case "ShowHistory":
                    ViewModel.ShowViewHistoryDialog();
                    break;
                case "ShowHistoryOld":
                    ViewModel.ShowHistory(ViewModel.SelectedSIPExtensionState);
                    break;
            }
        }

    }
}
