/*
 * Code-behind for the PBX grid of a switch box's extensions (legs), handling add, delete,
 * active-leg selection and row pinning against the selected switch box held by the view model. The
 * view model is taken from the data context on Loaded, so the grid handlers assume Loaded has
 * already run. Adding builds a numbered leg and passes it to a detail screen instead of inserting
 * a row. Deleting asks for confirmation and edits the selected box's extension collection
 * directly. The radio button keeps a single active leg among the grid rows.
 */
using SwitchBox.Presentation;
using SwitchBox.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations;
using Translations.WPF;
using WpfControls.Layout;

namespace SwitchBox.Views
{
    public partial class SwitchBoxExtensionsPBXView : UserControl
    {
        private SwitchBoxExtensionsPBXViewModel viewModel;
               
        public SwitchBoxExtensionsPBXView()
        {
            InitializeComponent();
            this.Loaded += SwitchBoxExtensionsPBX_Loaded;
        }
        private void SwitchBoxExtensionsPBX_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel = this.DataContext as SwitchBoxExtensionsPBXViewModel;
            WPFFormTranslations.Translate(mainGrid);
        }

        private void switchBoxExtensionGrid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            // Number continues from the highest existing leg: with legs numbered 1, 2 and 5 the
            // new leg gets 6, and a box with no legs starts at 1. Both timestamps are UTC, and
            // both user fields take the view model's username.
            SwitchBoxExtensionModel newSwitchBoxExtensionModel = new SwitchBoxExtensionModel()
            {
                IsActiveLeg = false,
                ObjectState = ObjectState.Added,
                SwitchBoxID = viewModel.SelectedSwitchBox.Id,
                Created = DateTime.UtcNow,
                LastEdit = DateTime.UtcNow,
                CreatedUser = viewModel.Username,
                LastEditUser = viewModel.Username,
                Number = viewModel.SelectedSwitchBox.SwitchBoxExtensions.Count == 0 ? 1 : viewModel.SelectedSwitchBox.SwitchBoxExtensions.Max(s => s.Number) + 1
            };

            e.NewObject = newSwitchBoxExtensionModel;
            // Cancelling stops the grid from adding the row itself. The new leg is shown on the
            // detail screen instead and is not added to SwitchBoxExtensions by this handler.
            e.Cancel = true;
            viewModel.showEmptySwitchBoxExtensionDetailScreen(newSwitchBoxExtensionModel);
            // The parent box is marked Update when a leg is added, unless it is itself still New.
            if (viewModel.SelectedSwitchBox.ObjectState != ObjectState.Added)
                viewModel.SelectedSwitchBox.ObjectState = ObjectState.Modified;
        }
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Only the first item of the delete is checked and removed; a failover leg is refused
            // with a warning and the delete is cancelled.
            SwitchBoxExtensionModel workingSwitchBoxExtensionModel = e.Items.First() as SwitchBoxExtensionModel;
            if (workingSwitchBoxExtensionModel.IsFailOverLeg)
            {
                MessageBox.Show(Translation.GetTranslation("You cannot delete Failover leg"), "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                e.Cancel = true;
            }
            else
            {
                var result = MessageBox.Show(Translation.GetTranslation("Are you sure  you want to delete switchbox extension"), Translation.GetTranslation("Are you Sure?"), MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    viewModel.SelectedSwitchBox.SwitchBoxExtensions.Remove(e.Items.First() as SwitchBoxExtensionModel);               
                    // After removal the parent box is set to Modified whatever its current state.
                    viewModel.SelectedSwitchBox.ObjectState = ObjectState.Modified;
                }
                else
                    e.Cancel = true;
            }
        }
        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadioButton;            
            var workingSwitchBoxExtensionModel = button?.DataContext as SwitchBoxExtensionModel;
            if (workingSwitchBoxExtensionModel != null)
            {
                // Makes the clicked row the only active leg: every other grid item is set
                // inactive, and the cast assumes each item is a SwitchBoxExtensionModel.
                workingSwitchBoxExtensionModel.IsActiveLeg = true;
                foreach (var switchBoxExtension in switchBoxGrid.Items)
                    if (switchBoxExtension != workingSwitchBoxExtensionModel)
                    {
                        var otherSwitchBoxExtensionModel = switchBoxExtension as SwitchBoxExtensionModel;
                        otherSwitchBoxExtensionModel.IsActiveLeg = false;
                    }
            }
        }

        private void switchBoxGrid_DataLoaded(object sender, EventArgs e)
        {
            if (switchBoxGrid.Items.Count == 0)
                return;
            // Pins the first grid row after data loads; the empty check keeps Items[0] from being
            // read on an empty grid.
            var command = RadGridViewCommands.TogglePinnedRowState as RoutedUICommand;
            command.Execute(switchBoxGrid.Items[0], switchBoxGrid);
        }
    }
}
