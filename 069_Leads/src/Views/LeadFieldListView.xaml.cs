/*
 * Code-behind for a grid that lists fields. The constructor hands the named XAML parts to the
 * shared grid base class and then calls InitializeGrid. Each selection change is turned into a
 * typed list of fields and pushed to the view model. The row context menu gets one extra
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

    public partial class LeadFieldListView : WpfControls.WPFGridCommonControl
    {
        /// <summary>
        /// Cache for the view model, filled by the first successful read of ViewModel.
        /// </summary>
        private LeadFieldListViewModel viewModel;

        public LeadFieldListView()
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
        /// Casts DataContext on first read and caches the result. A null cast is not cached, so
        /// later reads retry; once cached, a later DataContext change is not seen.
        /// </summary>
        public new LeadFieldListViewModel ViewModel => this.viewModel ?? (this.viewModel = this.DataContext as LeadFieldListViewModel);

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            // Selection changes made before a view model is available are ignored.
            if (this.ViewModel == null) return;
            List<Presentation.Field> selection = new List<Presentation.Field>();
            foreach (var obj in this.listGrid.SelectedItems)
            {
                // Selected items of other types are skipped; an empty selection sends an empty
                // list, not null.
                if (obj is not Presentation.Field item) continue;
                selection.Add(item);
            }

            // A new list replaces the previous selection on every change.
            this.ViewModel.SelectedFields = selection;
        }

        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();
            // Appended after the base entries; its text is translated once, when the list is
            // built.
            this.RowContextMenuItems.Add(new WpfControls.Layout.ContextMenuItem { Id = "ShowHistory", OriginalText = Translations.Translation.GetTranslation("Show History") });
        }

        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            // The base handler runs first for its own ids; the switch below only acts on
            // "ShowHistory".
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
