/*
 * Code-behind for a grid of client secret to function links, built on the shared grid control. It
 * hands its XAML elements to the base class and pushes the current row selection into the view
 * model. It swaps the secret and function columns for combo box columns whose items are read from
 * the view model on demand. Deletes become a state change instead of a removal, and the view model
 * is taken lazily from DataContext.
 */
using IdentityService.DTO;
using IdentityWPF.Presentations;
using IdentityWPF.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using System.Windows.Controls;
using WpfControls.Controls;
using System.Linq;
using Telerik.Windows.Data;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Data;

namespace IdentityWPF.Views
{
    /// <summary>
    /// Interaction logic for IdentityClientSecretFunctionListView.xaml
    /// </summary>
    public partial class IdentityClientSecretFunctionListView : WpfControls.WPFGridCommonControl
    {
        IdentityClientSecretFunctionListViewModel viewModel;

        public IdentityClientSecretFunctionListView()
        {
            this.InitializeComponent();
            // The base grid properties are set to the named XAML elements before InitializeGrid
            // runs on the base class.
            ContextMenus = GridContextMenu; GridView = this.listGrid;
            ColumnChooser = containerColumnChooser; ColumnListView = columnList;
            TxtFilter = txtFilter; this.InitializeGrid();
        }

        public IdentityClientSecretFunctionListViewModel ViewModel
        {
            get
            {
                // Caches the first non-null DataContext cast, so a later DataContext change is not
                // picked up once cached.
                if (viewModel == null)
                {
                    viewModel = this.DataContext as IdentityClientSecretFunctionListViewModel;
                }
                return viewModel;
            }
        }

        public override void Grid_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            if (ViewModel == null)
                return;

            List<ClientSecretFunction> items = new List<ClientSecretFunction>();

            // Items that are not ClientSecretFunction are skipped, and a new list replaces the
            // view model's selection on every change.
            foreach (var item in listGrid.SelectedItems)
            {
                ClientSecretFunction itemCast = item as ClientSecretFunction;
                if (itemCast == null)
                    continue;
                items.Add(itemCast);
            }

            ViewModel.SelectedClientSecretFunctions = items;
        }

        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            
            var propertyDescriptor = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

            if (e.Column.UniqueName == "ClientSecretName")
            {
                var dynamicTextColumn = new DynamicComboBoxColumn<ClientSecretFunction, int>(
                    GetSecrets,
                    "Name",
                    "Id",
                    m => m.ClientSecretId);

                dynamicTextColumn.DataMemberBinding = new Binding("ClientSecretName");
                dynamicTextColumn.Header = propertyDescriptor.DisplayName;
                dynamicTextColumn.IsReadOnly = propertyDescriptor.IsReadOnly;

                // If ViewModel is still null during column generation, the handler is never
                // attached for this column.
                if (dynamicTextColumn.IsReadOnly == false && ViewModel != null)
                {
                    dynamicTextColumn.SelectionChanged += ViewModel.ClientSecretSelectionChanged;
                }

                // The replaced column is what the base handler below receives.
                e.Column = dynamicTextColumn;
            }
            else if(e.Column.UniqueName == "FunctionName")
            {
                var dynamicTextColumn = new DynamicComboBoxColumn<ClientSecretFunction, int>(
                    GetFunctions,
                    "Name",
                    "ID",
                    m => m.FunctionId);

                dynamicTextColumn.DataMemberBinding = new Binding("FunctionName");
                dynamicTextColumn.Header = propertyDescriptor.DisplayName;
                dynamicTextColumn.IsReadOnly = propertyDescriptor.IsReadOnly;

                if (dynamicTextColumn.IsReadOnly == false && ViewModel != null)
                {
                    dynamicTextColumn.SelectionChanged += ViewModel.ClientSecretSelectionChanged;
                }

                e.Column = dynamicTextColumn;
            }
            base.AutoGeneratingColumn(sender, e);
        }

        public override void SetExpanded(bool isExpanded)
        {
            // Collapsing also closes hierarchy items, while expanding opens only groups.
            if (isExpanded)
            {
                GridView.ExpandAllGroups();
            }
            else
            {
                GridView.CollapseAllGroups();
                GridView.CollapseAllHierarchyItems();
            }
        }

        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // For example, deleting rows with Id 7 and Id 0 leaves row 7 in the collection marked
            // Deleted and removes the unsaved row 0 entirely. Cancelling stops the grid from
            // removing rows itself.
            e.Items.Cast<ClientSecretFunction>().ToList().ForEach(m =>
            {
                m.ObjectState = WpfControls.Layout.ObjectState.Deleted;
                if (m.Id == 0)
                {
                    ViewModel.ClientSecretFunctions.Remove(m);
                }
            });
            e.Cancel = true;
        }

        /// <summary>
        /// This is passed as a delegate, so the list is read from the view model when the column
        /// asks for it, and ViewModel must be set by then.
        /// </summary>
        private List<ClientSecretSimpleDTO> GetSecrets() 
        {
            return ViewModel.ClientSecrets;
        }

        private List<Function> GetFunctions()
        {
            return ViewModel.Functions;
        }
    }
}
