/*
 * Lead list grid view built on the shared grid control base. The constructor hands its named grid
 * parts to the base and initializes the grid. Each selection change is forwarded to the view model
 * as a list of leads, and the row context menu gains a history entry that the view model handles.
 */
using Leads.Presentation;
using Leads.ViewModels;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations;
using WpfControls;
using WpfControls.Layout;

namespace Leads.Views
{
    /// <summary>
    /// Interaction logic for LeadListView.xaml
    /// </summary>
    public partial class LeadListView : WPFGridCommonControl
    {
        private LeadListViewModel viewModel;

        public LeadListView()
        {
            InitializeComponent();

            // Gives the base class the XAML-named menu, grid, column chooser and filter box it
            // works on, then has it set up the grid.
            base.ContextMenus = GridContextMenu;
            base.GridView = listGrid;
            base.ColumnChooser = containerColumnChooser;
            base.ColumnListView = columnList;
            base.TxtFilter = txtFilter;

            InitializeGrid();
        }

        public LeadListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as LeadListViewModel;
                }
                return viewModel;
            }
        }

        override public void Grid_SelectedCellsChanged(object sender, Telerik.Windows.Controls.GridView.GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            // A fresh list is built on each change, and rows that are not leads are skipped; for
            // example, three selected rows of which one is not a Lead yield two entries.
            List<Presentation.Lead> leads = new List<Presentation.Lead>();
            foreach (var item in listGrid.SelectedItems)
            {
                if (!(item is Presentation.Lead lead))
                {
                    continue;
                }

                leads.Add(lead);
            }

            ViewModel.SelectedLeads = leads;
        }

        public override void InitializeRowContextMenuItems()
        {
            base.InitializeRowContextMenuItems();

            var historyMenu = new ContextMenuItem
            {
                Id = "ShowHistory",
                OriginalText = "Show History".GetTranslation()
            };

            this.RowContextMenuItems.Add(historyMenu);
        }

        public override void GridContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
            // The base handles its own menu items first; ShowHistory is the only extra id handled
            // here, and other ids fall through.
            base.GridContextMenu_ItemClick(sender, e);

            var item = ((e.OriginalSource as RadMenuItem).DataContext as ContextMenuItem);

            switch (item.Id)
            {
                case "ShowHistory":
                    ViewModel.ShowViewHistoryDialog();
                    break;
            }
        }
    }
}
