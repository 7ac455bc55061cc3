using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Warehouse.Presentations.Dialogs;
using Warehouse.ViewModels.Dialogs;
using PropertyDescriptor = System.ComponentModel.PropertyDescriptor;
using Translations.WPF;
using Warehouse.Contracts.DTO;
using System.Collections.Generic;
 

namespace Warehouse.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for CreateInvoiceDialogView.xaml
    /// </summary>
    public partial class CreateInvoiceDialogView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Filled by invoiceLinesGrid_Loaded and read in InvoiceLinesGrid_AutoGeneratingColumn; a
        /// grid that raises Loaded twice is added twice.
        /// </summary>
        List<RadGridView> radGrids;
        public CreateInvoiceDialogView()
        {
            InitializeComponent();
            WPFFormTranslations.Translate(mainGrid);
            radGrids = new List<RadGridView>();
        }

        /// <summary>
        /// Resolved from DataContext on every access; it is null when the context is not a
        /// CreateInvoiceDialogViewModel.
        /// </summary>
        CreateInvoiceDialogViewModel ViewModel
        {
            get { return DataContext as CreateInvoiceDialogViewModel; }
        }

        /// <summary>
        /// New rows start with product id 1, quantity 1 and unit price 0, and are wrapped in an
        /// InvoiceLine so the grid edits the presentation model.
        /// </summary>
        private void InvoiceLinesGrid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
        {
            SupplierInvoiceLineDTO invoiceLine = new SupplierInvoiceLineDTO(){ ProductID = 1, Quantity = 1, UnitPrice = 0 };
            e.NewObject = new InvoiceLine(invoiceLine);
        }

        private void InvoiceLinesGrid_AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
            // The cast expects a System.ComponentModel descriptor; its read-only flag is reused
            // for the replacement combo column.
            PropertyDescriptor propertyDescriptor = (PropertyDescriptor)e.ItemPropertyInfo.Descriptor;
            // Only the column bound to the Product path is swapped; every other generated column
            // is kept as generated.
            if (e.Column is GridViewDataColumn && (e.Column as GridViewDataColumn).DataMemberBinding?.Path?.Path == "Product")
            {
                var newColumn = new GridViewComboBoxColumn
                {
                    Header = "Product",
                    ItemsSource = ViewModel.Products,
                    Width = 250,
                    DisplayMemberPath = "Name",
                    IsReadOnly = propertyDescriptor.IsReadOnly,
                    SelectedValueMemberPath = "Id",
                    DataMemberBinding = new System.Windows.Data.Binding("Product") { Mode = System.Windows.Data.BindingMode.TwoWay }
                };
                newColumn.DataMemberBinding = new System.Windows.Data.Binding("Product");
                e.Column = newColumn;
            }
            // Runs for each generated column, not only Product, so grids already in the list are
            // translated once per column.
            radGrids.ForEach(x => WPFFormTranslations.TranslateControl(x));
        }

        private void invoiceLinesGrid_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Senders that are not RadGridView are ignored.
            var grid = sender as RadGridView;
            if (grid != null)
            { 
                radGrids.Add(grid);
            }
            
        }
    }
}
