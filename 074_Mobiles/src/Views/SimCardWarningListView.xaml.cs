/*
 * A WPF view connects a Telerik grid of SimCardWarning rows to a shared grid base class and to a
 * view model. The constructor hands the XAML controls to the base class, and the view model is
 * read lazily from DataContext. Selection changes send the selected warnings to the view model,
 * and an ExpandGroups change expands or collapses the groups. Loading applies a saved layout once
 * and then notifies the view model. Two enum columns become combo-box columns, and deleting rows
 * only marks them as deleted.
 */
using Mobiles.Controls;
using Mobiles.Contracts.Enums;
using Mobiles.Presentation;
using Mobiles.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;

namespace Mobiles.Views
{
    public partial class SimCardWarningListView : WPFGridCommonControl
    {
        private SimCardWarningListViewModel viewModel;

        public SimCardWarningListView()
        {
            InitializeComponent();
            // The XAML-named controls are assigned to the base class members before InitializeGrid
            // runs.
            this.ContextMenus = this.GridContextMenu;
            this.GridView = this.listGrid;
            this.ColumnChooser = this.containerColumnChooser;
            this.TxtFilter = this.txtFilter;
            this.InitializeGrid();
        }
        public SimCardWarningListViewModel ViewModel
        {
            get
            {
                // The cast gives null when DataContext is not this view model type, so it is
                // retried on the next access; once found, the value stays cached even if
                // DataContext later changes.
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as SimCardWarningListViewModel;
                }

                return this.viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (this.ViewModel == null)
            {
                return;
            }

            // A new list is built on every change, and items of other types are skipped, so an
            // empty selection gives an empty list rather than null.
            List<SimCardWarning> selectedItems = new();
            foreach (var item in this.listGrid.SelectedItems)
            {
                if (item is not SimCardWarning simCardWarning)
                {
                    continue;
                }
                selectedItems.Add(simCardWarning);
            }

            this.ViewModel.SelectedWarnings = selectedItems;
        }

        public override void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any other property name is ignored.
            if (e.PropertyName == nameof(SimCardWarningListViewModel.ExpandGroups))
            {
                if (this.ViewModel == null)
                {
                    return;
                }
                this.SetExpanded(this.ViewModel.ExpandGroups);
            }
        }

        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            base.Grid_Loaded(sender, e);

            // This sorts the column chooser entries alphabetically by header.
            this.columnList.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Header", System.ComponentModel.ListSortDirection.Ascending));

            if (this.Layout != null)
            {
                // The layout is cleared after use so that a later Loaded event does not apply it
                // again.
                this.SetLayout(this.Layout);
                this.Layout = null;
            }

            // With every column hidden, the chooser is shown so the user can bring columns back.
            if (!this.AnyVisibleColumns())
                this.ColumnChooser.Visibility = Visibility.Visible;

            this.ViewModel?.ViewLoaded();
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Rows are only marked Deleted, and cancelling stops the grid from removing them from
            // its items.
            e.Items.Cast<SimCardWarning>().ToList().ForEach(m => m.ObjectState = MobilesObjectState.Deleted);
            e.Cancel = true;
        }

        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            var propertyDescriptor = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

            // The generated column is swapped for a combo box that keeps the property's display
            // name and read-only flag, and the base handler then receives the replacement.
            if (e.Column.UniqueName == "SimCardType")
            {
                var newColumn = new DynamicComboBoxColumn<SimCardWarning, SimCardType>(this.GetCardTypes, m => m.SimCardType, false);
                newColumn.DataMemberBinding = new System.Windows.Data.Binding("SimCardType");
                newColumn.Header = propertyDescriptor.DisplayName;
                newColumn.IsReadOnly = propertyDescriptor.IsReadOnly;

                e.Column = newColumn;
            }
            else if (e.Column.UniqueName == "NetworkOperator")
            {
                var newColumn = new DynamicComboBoxColumn<SimCardWarning, NetworkOperator>(this.GetNetworkOperators, m => m.NetworkOperator, false);
                newColumn.DataMemberBinding = new System.Windows.Data.Binding("NetworkOperator");
                newColumn.Header = propertyDescriptor.DisplayName;
                newColumn.IsReadOnly = propertyDescriptor.IsReadOnly;

                e.Column = newColumn;
            }

            base.AutoGeneratingColumn(sender, e);
        }

        /// <summary>
        /// The combo box options are every defined enum value, ordered by underlying value.
        /// </summary>
        private List<SimCardType> GetCardTypes() => Enum.GetValues(typeof(SimCardType)).Cast<SimCardType>().ToList();

        private List<NetworkOperator> GetNetworkOperators() => Enum.GetValues(typeof(NetworkOperator)).Cast<NetworkOperator>().ToList();
    }
}
