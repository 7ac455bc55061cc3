/*
 * Code-behind for a grid that lists client secrets and passes user actions on to the view model.
 * The constructor connects the XAML grid, context menu, column chooser and filter box to the
 * shared grid base class before the grid is set up. Selection changes are copied into the view
 * model as a list. Deleting rows only marks them, and it removes only rows that have no Id yet.
 */
using IdentityWPF.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeView;

namespace IdentityWPF.Views
{
    /// <summary>
    /// Interaction logic for IdentityClientSecretsView.xaml
    /// </summary>
    public partial class IdentityClientSecretsView : WpfControls.WPFGridCommonControl
    {
        private IdentityClientSecretsViewModel viewModel;
        public IdentityClientSecretsView()
        {
            InitializeComponent();

            // The base class works through these properties, so they must be set before
            // InitializeGrid runs.
            this.ContextMenus = GridContextMenu;
            this.GridView = listGrid;
            this.ColumnChooser = containerColumnChooser;
            this.ColumnListView = columnList;
            this.TxtFilter = txtFilter;

            InitializeGrid();
        }
        public IdentityClientSecretsViewModel ViewModel
        {
            get
            {
                // The view model is read from DataContext once and then kept, so later calls
                // return the cached instance.
                if (viewModel == null)
                {
                    viewModel = this.DataContext as IdentityClientSecretsViewModel;
                }
                return viewModel;
            }
        }
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;
            // A new list is built on each change and replaces the view model's list, which keeps
            // it equal to the current selection; items that are not ClientSecret are skipped.
            List<Presentations.ClientSecret> selectedClientSecrets = new List<Presentations.ClientSecret>();
            foreach (var item in this.listGrid.SelectedItems)
            {
                if (item is Presentations.ClientSecret clientSecret)
                {
                    selectedClientSecrets.Add(clientSecret);
                }
            }
            ViewModel.SelectedClientSecrets = selectedClientSecrets;
        }
        public override void SetExpanded(bool isExpanded)
        {
            if (isExpanded)
            {
                this.GridView.ExpandAllGroups();
            }
            else
            {
                // Collapsing also closes hierarchy rows, while expanding opens groups only.
                this.GridView.CollapseAllGroups();
                this.GridView.CollapseAllHierarchyItems();

            }
        }
        void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            e.Items.Cast<Presentations.ClientSecret>().ToList().ForEach(m =>
            {
                m.ObjectState = WpfControls.Layout.ObjectState.Deleted;
                // An Id of 0 appears to mark a row never saved, so it is dropped outright; other
                // rows stay in the list marked Deleted.
                if (m.Id == 0)
                {
                    ViewModel.ClientSecrets.Remove(m);
                }
            });
            // Cancelling stops the grid from removing the rows itself, so the state change above
            // decides what happens.
            e.Cancel = true;
        }
    }
}
