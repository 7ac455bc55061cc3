using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using CompanyService.Contracts.DTOs;
using ErpService.Contracts.DTO;
using NumberCentral.Presentations;
using NumberCentral.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using WpfControls;
using WpfControls.Layout;
using WpfControls.Controls;
using System.Windows.Controls;

namespace NumberCentral.Views
{
    /// <summary>
    /// Interaction logic for WLConfigListView.xaml
    /// </summary>
    public partial class WLConfigListView : WPFGridCommonControl
    {
        public WLConfigListView()
        {
            InitializeComponent();
            ContextMenus = GridContextMenu;

            GridView = listGrid;
            ColumnChooser = this.containerColumnChooser;
            ColumnListView = columnList;
            TxtFilter = this.txtFilter;

            InitializeGrid();
        }

        /// <summary>
        /// Cached on the first non-null read; after that, later DataContext changes are not picked
        /// up.
        /// </summary>
        private WLConfigListViewModel viewModel;
        public WLConfigListViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = DataContext as WLConfigListViewModel;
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

            // Builds a new list on each change and skips any selected item that is not a WLConfig,
            // so the view model receives the whole current selection.
            var selectedRows = new List<WLConfig>();
            foreach (var selectedItem in listGrid.SelectedItems)
            {
                var selectedWLConfig = selectedItem as WLConfig;
                if (selectedWLConfig == null)
                {
                    continue;
                }
                selectedRows.Add(selectedWLConfig);
            }
            ViewModel.SelectedWLConfigs = selectedRows;
        }

        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            PropertyDescriptor descriptor = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

            if (e.Column.UniqueName == nameof(WLConfig.WLOperatorName))
            {
                // The item source is passed as the GetWLOperators method rather than a list, so
                // each call reads whatever ViewModel.WLOperators holds at that moment.
                var editColName = new DynamicComboBoxColumn<WLConfig, int>(
                    GetWLOperators,
                    "Name",
                    "ID",
                    x => x.WLOperatorId)
                {
                    DataMemberBinding = new Binding(nameof(WLConfig.WLOperatorName)),
                    Header = descriptor.DisplayName,
                    IsReadOnly = descriptor.IsReadOnly
                };

                // Handlers are attached only to editable columns, and only when a view model
                // already exists at the time the column is generated.
                if (!editColName.IsReadOnly && ViewModel != null)
                {
                    editColName.SelectionChanged += ViewModel.WLOperatorChanged;
                }

                e.Column = editColName;
            }
            else if (e.Column.UniqueName == nameof(WLConfig.SmartwatchNumbersCompanyName))
            {
                // The key type is int? to match the nullable SmartwatchNumbersCompany, and
                // allowNull: true is passed for that nullable value.
                var comboCol = new DynamicComboBoxColumn<WLConfig, int?>(
                    GetCompanies,
                    "Name",
                    "ID",
                    m => m.SmartwatchNumbersCompany,
                    allowNull: true)
                {
                    DataMemberBinding = new Binding(nameof(WLConfig.SmartwatchNumbersCompanyName)),
                    Header = descriptor.DisplayName,
                    IsReadOnly = descriptor.IsReadOnly
                };

                if (!comboCol.IsReadOnly && ViewModel != null)
                {
                    comboCol.DropDownOpened += ViewModel.SmartwatchCompanyOpended;
                    comboCol.SelectionChanged += ViewModel.SmartwatchCompanyChanged;
                }

                e.Column = comboCol;
            }

            // Base handling runs for every column, whether it was replaced or not.
            base.AutoGeneratingColumn(sender, e);
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            e.Items.Cast<WLConfig>().ToList().ForEach(m =>
            {
                // A row still in the Added state is removed from WLConfigs outright; any other row
                // stays in the collection with its state set to Deleted.
                if (m.ObjectState == ObjectState.Added)
                {
                    ViewModel.WLConfigs.Remove(m);
                }
                else
                {
                    m.ObjectState = ObjectState.Deleted;
                }

                // Raised in both cases so that anything bound to ObjectState refreshes.
                m.NotifyPropertyChanged(nameof(WLConfig.ObjectState));
            });
            // Cancelling stops the grid's own deletion, so the state changes above are the only
            // effect.
            e.Cancel = true;
        }

        private List<CompanySimpleDTO> GetCompanies()
        {
            return ViewModel.Companies;
        }

        private List<WLOperatorDTO> GetWLOperators()
        {
            return ViewModel.WLOperators;
        }
    }
}
