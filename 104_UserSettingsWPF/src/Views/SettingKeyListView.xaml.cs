/*
 * Code-behind for an editable grid of SettingKey rows built on WPFGridCommonControl. The
 * constructor hands the named XAML elements to the base class before InitializeGrid runs. Each
 * change of selected cells copies the selected SettingKey rows into the view model. Grid deletes
 * are cancelled and only mark the rows Deleted, while unsaved rows with Id 0 are removed from the
 * view model's collection.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

using UserSettingsWPF.Presentations;
using UserSettingsWPF.ViewModels;

using WpfControls;
using WpfControls.Layout;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace UserSettingsWPF.Views
{
    /// <summary>
    /// Interaction logic for SettingKeyListView
    /// </summary>
    public partial class SettingKeyListView : WPFGridCommonControl
    {
        SettingKeyListViewModel viewModel;
        public SettingKeyListViewModel ViewModel
        {
            get
            {
                // Taken from DataContext on the first non-null read and then cached, so a later
                // DataContext change is not picked up.
                if (viewModel == null)
                {
                    viewModel = DataContext as SettingKeyListViewModel;
                }

                return viewModel;
            }

        }
        public SettingKeyListView()
        {
            InitializeComponent();
            // These must follow InitializeComponent, which creates the named elements, and precede
            // InitializeGrid, which uses them.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            InitializeGrid();

        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            // A new list replaces the old one each time, e.g. three selected rows give a list of
            // three; items that are not SettingKey are skipped.
            List<SettingKey> sks = new List<SettingKey>();
            foreach (var item in listGrid.SelectedItems)
            {
                var x = item as SettingKey;
                if (x == null) { continue; }
                sks.Add(x);
            }
            ViewModel.SelectedSettingKeys = sks;
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // ToList takes a copy of the items first, so removing rows from SettingKeys does not
            // disturb this loop.
            e.Items.Cast<SettingKey>().ToList().ForEach(m => {
                m.ObjectState = ObjectState.Deleted;
                if (m.Id == 0)
                {
                    ViewModel.SettingKeys.Remove(m);
                }
                });
            // Cancelling stops the grid's own delete, so saved rows stay listed, marked Deleted.
            e.Cancel = true;
        }
    }
}
