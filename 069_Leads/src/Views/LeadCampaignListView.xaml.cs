/*
 * Code-behind for a grid that lists campaigns. The constructor hands the named XAML parts to the
 * shared grid base class and then calls InitializeGrid. Each selection change is turned into a
 * typed list of campaigns and pushed to the view model. The row context menu gets one extra
 * "ShowHistory" entry, and clicking it opens the view model's history dialog.
 */
namespace Leads.Views
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using Caliburn.Micro;
    using Leads.ViewModels;
    using Presentation = Leads.Presentation;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Data.PropertyGrid;
    using Telerik.Windows.Controls.FieldList;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;

    public partial class LeadCampaignListView : WpfControls.WPFGridCommonControl
    {
        /// <summary>
        /// Cache for the view model, filled by the first successful read of ViewModel.
        /// </summary>
        private LeadCampaignListViewModel viewModel;

        public LeadCampaignListView()
        {
            this.InitializeComponent();
            // The grid, menu, column chooser, column list and filter box are assigned to the base
            // members before InitializeGrid is called.
            this.ContextMenus = this.GridContextMenu;
            this.GridView = this.listGrid;
            this.ColumnChooser = this.containerColumnChooser;
            this.ColumnListView = this.columnList;
            this.TxtFilter = this.txtFilter;
            this.InitializeGrid();
        }

        /// <summary>
        /// Casts DataContext on first read and caches the result. If the cast yields null, nothing
        /// is cached and the next read tries again. Once cached, a later DataContext change is not
        /// picked up.
        /// </summary>
        public new LeadCampaignListViewModel ViewModel => this.viewModel ?? (this.viewModel = this.DataContext as LeadCampaignListViewModel);

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            // Selection changes made before a view model is available are ignored.
            if (this.ViewModel == null) return;
            List<Presentation.Campaign> selection = new List<Presentation.Campaign>();
            foreach (var obj in this.listGrid.SelectedItems)
            {
                // Selected items of other types are skipped, so the list holds only campaigns; an
                // empty selection sends an empty list, not null.
                if (obj is not Presentation.Campaign item) continue;
                selection.Add(item);
            }

            // A new list replaces the previous selection on every change instead of updating it.
            this.ViewModel.SelectedCampaigns = selection;
        }

        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();
            // The base entries come first and the history entry is appended after them; its text
            // is translated once, when the list is built.
            this.RowContextMenuItems.Add(new WpfControls.Layout.ContextMenuItem { Id = "ShowHistory", OriginalText = Translations.Translation.GetTranslation("Show History") });
        }

        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            // The base handler runs first for its own item ids; the switch below only acts on
            // "ShowHistory" and ignores every other id.
            base.GridContextMenu_ItemClick(sender, e);

            WpfControls.Layout.ContextMenuItem item = (e.OriginalSource as RadMenuItem)?.DataContext as WpfControls.Layout.ContextMenuItem;
            switch (item.Id)
            {
                case "ShowHistory":
                    this.ViewModel.ShowViewHistoryDialog();
                    break;
                default:
                    break;
            }
        }
    }
}
