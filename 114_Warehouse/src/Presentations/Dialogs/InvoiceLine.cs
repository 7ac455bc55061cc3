/*
 * Adapts one supplier invoice line DTO for a grid. Display attributes set each column's heading,
 * order, width, alignment and format, and the setters write edits straight to the wrapped DTO.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Windows;
using Warehouse.Contracts.DTO;
using WpfControls.Attributes;

namespace Warehouse.Presentations.Dialogs
{
    public class InvoiceLine
    {
        SupplierInvoiceLineDTO data;
        public InvoiceLine(SupplierInvoiceLineDTO line)
        {
            data = line;
        }

        /// <summary>
        /// Hidden from generated columns so that only the mapped fields are shown.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public SupplierInvoiceLineDTO Data
        {
            get => data;
        }

        [Display(Order = 1)]
        [DisplayName("Product")]
        [DisplayViewLength]
        public int Product
        {
            // Product exposes the numeric ProductID, not a product name.
            get => data.ProductID;
            set => data.ProductID = value;
        }

        [Display(Order = 3)]
        [DisplayName("Quantity")]
        [DisplayViewLength]
        public int Quantity
        {
            get => data.Quantity;
            set => data.Quantity = value;
        }

        [Display(Order = 6)]
        [DisplayName("Unit price")]
        [DisplayFormat(DataFormatString = "{0:F2}")]
        [DisplayViewLength]
        [DisplayAlignment(TextAlignment.Right)]
        public decimal UnitPrice
        {
            get => data.UnitPrice;
            set => data.UnitPrice = value;
        }

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
