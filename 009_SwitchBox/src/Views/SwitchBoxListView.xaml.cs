/*
 * Code-behind for the switch box list grid, built on the shared grid control. The constructor
 * hands the grid and filter box to the base before InitializeGrid runs, and a deletion is
 * confirmed before the view model removes the box.
 */
using SwitchBox.Presentation;
using SwitchBox.ViewModels;
using System.Linq;
using System.Windows;
using System.Windows.Controls; using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations;
using Translations.WPF;
using WpfControls;

namespace SwitchBox.Views
{
    public partial class SwitchBoxListView : WPFGridCommonControl
    {
        private SwitchBoxListViewModel viewModel;
         
        public SwitchBoxListView()
        {
            InitializeComponent();
            GridView = switchBoxGrid;
            TxtFilter = txtFilter;
            InitializeGrid();
        }

        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // viewModel is only set in this override, and the Deleting handler depends on it.
            viewModel = this.DataContext as SwitchBoxListViewModel;
            WPFFormTranslations.Translate(mainGrid);
        }

        private void switchBoxGrid_Deleting(object sender, GridViewDeletingEventArgs e)
        {
            // Only the first selected box is passed to Remove; answering No cancels the grid's
            // delete.
            var result = MessageBox.Show(Translation.GetTranslation("Are you sure  you want to delete switchbox"), Translation.GetTranslation("Are you Sure?"), MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
                viewModel.Remove(e.Items.First() as SwitchBoxModel);
            else
                e.Cancel = true;
            
        }
    }
}
