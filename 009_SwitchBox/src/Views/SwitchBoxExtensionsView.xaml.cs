/*
 * Code-behind for the non-PBX grid of a switch box's extensions (legs), with the same add, delete
 * and active-leg handling as the PBX grid but with no row pinning and no state change on add. The
 * view model comes from the data context on Loaded, and the handlers rely on it. Choosing a leg
 * also records its number on the selected switch box as NewLegNum.
 */
using SwitchBox.Presentation;
using SwitchBox.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations;
using Translations.WPF;
using WpfControls.Layout;

namespace SwitchBox.Views
{
    public partial class SwitchBoxExtensionsView : UserControl
    {
        private SwitchBoxExtensionsViewModel viewModel;
       
        public SwitchBoxExtensionsView()
        {
            InitializeComponent();
            this.Loaded += SwitchBoxExtensions_Loaded;
        }
        private void SwitchBoxExtensions_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel = this.DataContext as SwitchBoxExtensionsViewModel;
            WPFFormTranslations.Translate(mainGrid);
        }

        private void switchBoxExtensionGrid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            // The next number is one above the current maximum (legs 1 and 3 give 4), or 1 when
            // the box has no legs yet; created and edited fields take UTC now and the view model's
            // username.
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
            // The grid's own insert is cancelled, and the new leg goes to the detail screen.
            // Unlike the PBX grid, the parent's ObjectState is left as it is.
            e.Cancel = true;
            viewModel.showEmptySwitchBoxExtensionDetailScreen(newSwitchBoxExtensionModel);
        }
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Only the first deleted item is inspected. A failover leg is refused with a warning;
            // any other leg needs a Yes before it is removed from the box's collection and the box
            // is marked Modified.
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
                // The clicked leg becomes active and its number is copied to NewLegNum; every
                // other grid row is then set inactive, each cast to SwitchBoxExtensionModel.
                workingSwitchBoxExtensionModel.IsActiveLeg = true;
                viewModel.SelectedSwitchBox.NewLegNum = workingSwitchBoxExtensionModel.Number;
                foreach (var switchBoxExtension in switchBoxGrid.Items)
                    if (switchBoxExtension != workingSwitchBoxExtensionModel)
                    {
                        var otherSwitchBoxExtensionModel = switchBoxExtension as SwitchBoxExtensionModel;
                        otherSwitchBoxExtensionModel.IsActiveLeg = false;
                    }
            }
        }
    }
}
