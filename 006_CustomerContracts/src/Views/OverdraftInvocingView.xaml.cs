/*
 * Hosts a grid of reports and passes its events to the view model. The constructor hands the grid,
 * context menu and main grid to the base control before initializing it. Selection changes send
 * the selected FullReport rows to the view model, and a row menu entry starts a PDF download. Grid
 * deletions become flags instead of removals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ContractRating.Contracts.Enums;
using CustomerContracts.Model;
using CustomerContracts.ViewModels;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations;
using WpfControls;
using WpfControls.Events;
using WpfControls.Grids;
using WpfControls.Layout;

namespace CustomerContracts.Views
{
    public partial class OverdraftInvocingView : WPFGridCommonControl
    {
        public OverdraftInvocingView()
        {
            InitializeComponent();

            GridView = listGrid;
            this.ContextMenus = GridContextMenu;
            this.MainGrid = this.gridMain;
            this.InitializeGrid();

        }


        /// <summary>
        /// Null when DataContext is unset or holds another type.
        /// </summary>
        public OverdraftInvocingViewModel ViewModel => DataContext as OverdraftInvocingViewModel;

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;

            var selectedReports = new List<FullReport>();
            // Items that are not FullReport are skipped, and an empty selection yields an empty
            // list rather than null.
            foreach (var selectedItem in listGrid.SelectedItems)
            {
                var item = selectedItem as FullReport;
                if (item == null)
                    continue;

                selectedReports.Add(item);
            }

            ViewModel.SelectedReports = selectedReports;
        }

        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();
            RowContextMenuItems.Add(new ContextMenuItem() { Id = "DownloadPDF", OriginalText = "Download PDF"});
        }

        public override async void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            base.GridContextMenu_ItemClick(sender, e);
            // The clicked RadMenuItem's DataContext carries the ContextMenuItem whose Id picks the
            // action; other Ids get only the base handling.
            ContextMenuItem item = (e.OriginalSource as RadMenuItem).DataContext as ContextMenuItem;
            switch (item.Id)
            {
                case "DownloadPDF":
                    await ViewModel.DownloadPDF();
                    break;
            }
        }


        public override void InitializeHeaderContextMenuItems()
        {
            base.InitializeHeaderContextMenuItems();
            // If no ColumnChooser entry exists, FirstOrDefault yields null and that null is passed
            // to Remove.
            var toRemove = HeaderContextMenuItems.Where(x => x.Id == "ColumnChooser").FirstOrDefault();
            HeaderContextMenuItems.Remove(toRemove);
        }

        public override void TranslateNow()
        {
            this.ViewModel.SetCultureInfo(Translation.CurrentCulture);
            base.TranslateNow();
        }

        
        void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Reports with status Won stay untouched; every other deleted report is only flagged
            // MarkedForDeletion.
            e.Items.Cast<FullReport>().ToList().ForEach(m =>
            {
                if (m.Status != OverdraftReportStatus.Won)
                {
                    m.MarkedForDeletion = true;
                }
            });
            // Cancelling keeps all rows in the grid, so a delete shows up only through the flags
            // set above.
            e.Cancel = true;
        }

        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            var column = e.Column;
            var cellStyle = MainGrid.FindResource("reportGridStyle") as Style;
            column.CellStyle = cellStyle;
            base.AutoGeneratingColumn(sender, e);
        }

    }
}
