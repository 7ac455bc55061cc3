/*
 * Code-behind for the sale-price grid. Like the history view, it gives its XAML controls to the
 * shared grid base, caches the view model from DataContext and copies selected rows to it. Deletes
 * are intercepted: rows are marked Deleted and stay in place, except rows with Id 0, which leave
 * the collection. Four generated columns, for company, company group and the two reference-table
 * names, become combo-box columns that fetch their options from view-model lists when asked.
 * Editable ones send selection changes back to the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using SalePricesWPF.Models;
using SalePricesWPF.ViewModels;
using SalePricesWPF.Presentations;
using WpfControls.Layout;


namespace SalePricesWPF.Views
{
    public partial class SalePriceListView : WpfControls.WPFGridCommonControl
    {
        #region Fields

        private SalePricesWPF.ViewModels.SalePriceListViewModel viewModel;

        #endregion


        #region Properties

        /// <summary>
        /// Cached after the first successful cast from DataContext; null until DataContext holds a
        /// SalePriceListViewModel.
        /// </summary>
        public SalePricesWPF.ViewModels.SalePriceListViewModel ViewModel
        {
            get
            {
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as SalePricesWPF.ViewModels.SalePriceListViewModel;
                }
                return this.viewModel;
            }
        }

        #endregion

        #region Constructors

        public SalePriceListView()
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
            // Non-sale-price items are filtered out, and the view model receives a fresh list each
            // time the selected cells change.
            var selectedItems = this.listGrid.SelectedItems.OfType<SalePricesWPF.Presentations.SalePrice>().ToList();
            this.ViewModel.SelectedSalePrices = selectedItems;
        }

        /// <summary>
        /// Turns a grid delete into a state change: each row being deleted is marked Deleted, and
        /// then the grid's own removal is cancelled.
        /// </summary>
        private void OnDeletingChangeObjectState(object sender, Telerik.Windows.Controls.GridViewDeletingEventArgs e)
        {
            var selectedSalePrices = e.Items.Cast<SalePricesWPF.Presentations.SalePrice>().ToList();
            selectedSalePrices.ForEach(m =>
            {
                m.ObjectState = ObjectState.Deleted;
                // A row with Id 0 is taken out of SalePrices instead of being kept as Deleted; for
                // example, of two rows deleted together with Ids 0 and 7, only the row with Id 7
                // stays visible.
                if (m.Id == 0)
                {
                    this.ViewModel.SalePrices.Remove(m);
                }
                // Raised for every row, including one just removed, so listeners see the new
                // state.
                m.NotifyPropertyChanged("OnDeletingChangeObjectState");
            });
            // With the delete cancelled, the Id 0 branch above is the only way a row leaves the
            // grid here.
            e.Cancel = true;
        }

        /// <summary>
        /// Replaces four generated columns by UniqueName with combo-box columns; every column,
        /// replaced or not, then still goes through the base handler.
        /// </summary>
        public override void AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            // The descriptor's display name and read-only flag are copied onto each replacement,
            // so it keeps the header and editability the generated column would have had.
            var pd = (System.ComponentModel.PropertyDescriptor)e.ItemPropertyInfo.Descriptor;

            if (e.Column.UniqueName == "CompanyName")
            {
                // Options are shown by Name and matched by Id against the row's nullable
                // CompanyId; the company and company group columns pass true here, while the two
                // int-keyed reference columns pass false.
                var gc = new WpfControls.Controls.DynamicComboBoxColumn<SalePricesWPF.Presentations.SalePrice, int?>(
                    GetCompanies,
                    "Name",
                    "Id",
                    m => m.CompanyId,
                    true);
                // Cells display the row's CompanyName text, while the selector above supplies the
                // id the combo matches.
                gc.DataMemberBinding = new Binding("CompanyName");
                gc.Header = pd.DisplayName;
                gc.IsReadOnly = pd.IsReadOnly;
                // Handlers are attached only to editable columns and only if a view model already
                // exists; a column generated before DataContext is set gets none.
                if (!gc.IsReadOnly && this.ViewModel != null)
                {
                    gc.SelectionChanged += new SelectionChangedEventHandler(this.ViewModel.DropdownChangedChanged);
                }
                e.Column = gc;
            }
            else if (e.Column.UniqueName == "CompanyGroupName")
            {
                var gc = new WpfControls.Controls.DynamicComboBoxColumn<SalePricesWPF.Presentations.SalePrice, int?>(
                    GetCompanyGroups,
                    "Name",
                    "Id",
                    m => m.CompanyGroupId,
                    true);
                gc.DataMemberBinding = new Binding("CompanyGroupName");
                gc.Header = pd.DisplayName;
                gc.IsReadOnly = pd.IsReadOnly;
                if (!gc.IsReadOnly && this.ViewModel != null)
                {
                    gc.SelectionChanged += new SelectionChangedEventHandler(this.ViewModel.DropdownChangedChanged);
                }
                e.Column = gc;
            }
            else if (e.Column.UniqueName == "SalespriceReferenceTableName")
            {
                // Both reference columns draw on the same ReferenceTables list through
                // GetTableReferences.
                var gc = new WpfControls.Controls.DynamicComboBoxColumn<SalePricesWPF.Presentations.SalePrice, int>(
                    GetTableReferences,
                    "Name",
                    "Id",
                    m => m.SalespriceReferenceTableId,
                    false);
                gc.DataMemberBinding = new Binding("SalespriceReferenceTableName");
                gc.Header = pd.DisplayName;
                gc.IsReadOnly = pd.IsReadOnly;
                if (!gc.IsReadOnly && this.ViewModel != null)
                {
                    gc.SelectionChanged += new SelectionChangedEventHandler(this.ViewModel.DropdownChangedChanged);
                }
                e.Column = gc;
            }
            else if (e.Column.UniqueName == "SalespriceReferenceTableReferenceName")
            {
                // Same option list as the column above, but matched against
                // SalespriceReferenceTableReferenceId.
                var gc = new WpfControls.Controls.DynamicComboBoxColumn<SalePricesWPF.Presentations.SalePrice, int>(
                    GetTableReferences,
                    "Name",
                    "Id",
                    m => m.SalespriceReferenceTableReferenceId,
                    false);
                gc.DataMemberBinding = new Binding("SalespriceReferenceTableReferenceName");
                gc.Header = pd.DisplayName;
                gc.IsReadOnly = pd.IsReadOnly;
                if (!gc.IsReadOnly && this.ViewModel != null) 
                {
                    gc.SelectionChanged += new SelectionChangedEventHandler(this.ViewModel.DropdownChangedChanged);
                    // Only this column also tells the view model when its drop-down opens and
                    // closes.
                    gc.DropDownOpened += new EventHandler(this.ViewModel.ReferenceComboOpened);
                    gc.DropDownClosed += new EventHandler(this.ViewModel.ReferenceComboClosed);
                }
                e.Column = gc;
            }
            // Runs last, so the base handler sees the replacement column rather than the generated
            // one.
            base.AutoGeneratingColumn(sender, e);
        }

        /// <summary>
        /// These providers read the view model's list each time a combo asks, not when the column
        /// is built, so a list the view model has replaced since then is the one shown.
        /// </summary>
        private List<Item> GetCompanies()
        {
            return this.ViewModel.Companies;
        }

        private List<Item> GetCompanyGroups()
        {
            return this.ViewModel.CompanyGroups;
        }

        private List<Item> GetTableReferences()
        {
            return this.ViewModel.ReferenceTables;
        }

        private List<Item> GetReferences()
        {
            return new List<Item>();
        }
                

        #endregion

    }
}
