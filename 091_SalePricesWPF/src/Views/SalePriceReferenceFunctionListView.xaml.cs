/*
 * Code-behind for the grid of reference functions, built like the other list views: XAML controls
 * go to the grid base before InitializeGrid, the view model is cached from DataContext, selection
 * is copied to it, and deletes become a Deleted state. Two generated columns, the reference name
 * and the identity function name, become combo-box columns fed from the view model's reference
 * tables and identity-service functions, each with its own change handler on the view model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using SalePricesWPF.ViewModels;
using SalePricesWPF.Presentations;
using WpfControls.Layout;

namespace SalePricesWPF.Views
{
    public partial class SalePriceReferenceFunctionListView : WpfControls.WPFGridCommonControl
    {
        #region Fields

        private SalePricesWPF.ViewModels.SalePriceReferenceFunctionListViewModel viewModel;

        #endregion


        #region Properties

        /// <summary>
        /// Cast from DataContext on the first read and cached; it stays null until DataContext
        /// holds the matching view model.
        /// </summary>
        public SalePricesWPF.ViewModels.SalePriceReferenceFunctionListViewModel ViewModel
        {
            get
            {
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as SalePricesWPF.ViewModels.SalePriceReferenceFunctionListViewModel;
                }
                return this.viewModel;
            }
        }

        #endregion

        #region Constructors

        public SalePriceReferenceFunctionListView()
        {
            this.InitializeComponent();
            this.ContextMenus = this.GridContextMenu;
            this.GridView = this.listGrid;
            this.ColumnChooser = this.containerColumnChooser;
            this.ColumnListView = this.columnList;
            this.TxtFilter = this.txtFilter;
            this.InitializeGrid();
        }

        #endregion

        #region Methods

        public override void Grid_SelectedCellsChanged(object sender, Telerik.Windows.Controls.GridView.GridViewSelectedCellsChangedEventArgs e)
        {
            if (this.ViewModel == null) { return; }
            // Only SalePriceReferenceFunction rows are passed on; an empty selection gives an
            // empty list.
            var selectedItems = this.listGrid.SelectedItems.OfType<SalePricesWPF.Presentations.SalePriceReferenceFunction>().ToList();
            this.ViewModel.SelectedSalePriceReferenceFunctions = selectedItems;
        }

        /// <summary>
        /// Same delete handling as the sale-price grid: rows become Deleted, rows with Id 0 leave
        /// SalePriceReferenceFunctions, and the grid's own removal is cancelled.
        /// </summary>
        private void OnDeletingChangeObjectState(object sender, Telerik.Windows.Controls.GridViewDeletingEventArgs e)
        {
            var selectedSalePriceReferenceFunctions = e.Items.Cast<SalePricesWPF.Presentations.SalePriceReferenceFunction>().ToList();
            selectedSalePriceReferenceFunctions.ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                if (m.Id == 0)
                {
                    this.ViewModel.SalePriceReferenceFunctions.Remove(m);
                }
                m.NotifyPropertyChanged("OnDeletingChangeObjectState");
            });
            e.Cancel = true;
        }

        /// <summary>
        /// The two column checks are separate if statements rather than an else-if chain; both
        /// replacements are finished before the base handler runs.
        /// </summary>
        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            var pd = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

            if (e.Column.UniqueName == "ReferenceName")
            {
                // Reference tables are listed by TableName and matched by Id against the row's
                // ReferenceId.
                var gc = new WpfControls.Controls.DynamicComboBoxColumn<SalePricesWPF.Presentations.SalePriceReferenceFunction, int>(
                    GetReferences,
                    "TableName",
                    "Id",
                    m => m.ReferenceId,
                    false);
                gc.DataMemberBinding = new Binding("ReferenceName");
                gc.Header = pd.DisplayName;
                gc.IsReadOnly = pd.IsReadOnly;
                if (!gc.IsReadOnly && this.ViewModel != null)
                {
                    // Reference edits go to ReferenceChanged rather than a shared dropdown
                    // handler, and only when the column is editable and the view model exists.
                    gc.SelectionChanged += new SelectionChangedEventHandler(this.ViewModel.ReferenceChanged);
                }
                e.Column = gc;
            }
            if (e.Column.UniqueName == "IdentityFunctionName")
            {
                // Identity-service functions are keyed by an uppercase ID property, so this value
                // path differs from the Id used by the reference column.
                var gc = new WpfControls.Controls.DynamicComboBoxColumn<SalePricesWPF.Presentations.SalePriceReferenceFunction, int>(
                    GetFunctions,
                    "Name",
                    "ID",
                    m => m.IdentityFunction,
                    false);
                gc.DataMemberBinding = new Binding("IdentityFunctionName");
                gc.Header = pd.DisplayName;
                gc.IsReadOnly = pd.IsReadOnly;
                if (!gc.IsReadOnly && this.ViewModel != null)
                {
                    // Function changes have their own handler, IdentityFunctionChanged, attached
                    // under the same editable and view-model conditions.
                    gc.SelectionChanged += new SelectionChangedEventHandler(this.ViewModel.IdentityFunctionChanged);
                }
                e.Column = gc;
            }
            base.AutoGeneratingColumn(sender, e);
        }

      

        /// <summary>
        /// Both providers read the view model's current list on each call, so a replaced list shows
        /// up the next time a combo asks for items.
        /// </summary>
        private List<IdentityService.DTO.Function> GetFunctions()
        {
            return this.ViewModel.Functions;
        }

        private List<SalePriceReferenceTable> GetReferences()
        {
            return this.ViewModel.SalePriceReferenceTables;
        }
        

        #endregion

    }
}
