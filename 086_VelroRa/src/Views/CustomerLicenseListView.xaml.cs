/*
 * Code-behind for the customer license grid. It wires the XAML controls into the base grid
 * control, swaps the generated cancellation-category column for a combo box fed from the view
 * model, and mirrors the selection into the view model. Grid deletions become ObjectState changes
 * instead of row removals. The view model comes from the DataContext and is cached after the first
 * successful cast.
 */
using VelroRa.Presentations;
using VelroRa.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Controls;
using WpfControls.Layout;

namespace VelroRa.Views
{
    public partial class CustomerLicenseListView : WPFGridCommonControl
    {
        private CustomerLicenseListViewModel viewModel;
        public CustomerLicenseListView()
        {
            InitializeComponent();

            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = txtFilter;

            InitializeGrid();
        }
        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            var descriptor = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

            // Only this column is replaced. Other columns reach the base handler unchanged, and
            // the replacement also passes through it afterwards.
            if (e.Column.UniqueName == "CancellationCategoryName")
            {
                // The combo shows each category's Label and stores its Id, tied to
                // CancellationCategoryId, while the cell displays CancellationCategoryName. Header
                // and read-only state come from the property's descriptor.
                DynamicComboBoxColumn<CustomerLicense, string> entityComboBoxColumn = new DynamicComboBoxColumn<CustomerLicense, string>
               (() => GetCancellationCategories(),
               "Label",
               "Id",
               m => m.CancellationCategoryId, false)
                {
                    DataMemberBinding = new System.Windows.Data.Binding("CancellationCategoryName"),
                    Header = descriptor.DisplayName,
                    IsReadOnly = descriptor.IsReadOnly
                };

                // The change handler is attached only to an editable column, and only when the
                // view model is already available.
                if (entityComboBoxColumn.IsReadOnly == false && ViewModel != null)
                {
                    entityComboBoxColumn.SelectionChanged += ViewModel.CancellationCategoryChanged;
                }

                e.Column = entityComboBoxColumn;
            }

            base.AutoGeneratingColumn(sender, e);
        }
        public CustomerLicenseListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as CustomerLicenseListViewModel;
                }
                return viewModel;
            }
        }
        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            List<CustomerLicense> selectedList = new List<CustomerLicense>();

            foreach (var item in listGrid.SelectedItems)
            {
                if (!(item is CustomerLicense))
                {
                    continue;
                }

                selectedList.Add((CustomerLicense)item);
            }

            ViewModel.SelectedCustomerLicenses = selectedList;
        }
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // The items are copied to a list first, so removals from CustomerLicenses do not
            // happen while e.Items is being enumerated.
            e.Items.Cast<CustomerLicense>().ToList().ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;

                // Saved licenses stay in the collection and are only flagged Deleted.
                if (m.Id == 0) // If it is a new entity, remove it from the collection
                {
                    ViewModel.CustomerLicenses.Remove(m);
                }

                m.NotifyPropertyChanged(nameof(CustomerLicense.ObjectState));

            });

            // Cancelling stops the grid from removing rows itself, so saved licenses remain in the
            // collection with their Deleted state.
            e.Cancel = true;
        }
        private List<VelroRaSystem.Contracts.DTOs.CancellationCategoryDTO> GetCancellationCategories()
        {
            return ViewModel.CancellationCategories;
        }
    }
}
