/*
 * Wraps one supplier invoice DTO as a read-only grid row. Each visible property reads straight
 * from the wrapped DTO, and the attributes tell the grid which columns to generate, with their
 * headers, order and widths. Dates pass through PresentationHelper, which converts them from UTC
 * to Danish time and formats them as text. The amount is shown with two decimals and
 * right-aligned.
 */
using System.Windows;
using Warehouse.Contracts.DTO;
using Warehouse.Contracts.Enums;
using Warehouse.Core.Mappers;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Controls;
using WpfControls.Attributes;
using static Warehouse.Presentations.PresentationHelper;

namespace Warehouse.Presentations
{
    public class Invoice
    {
        public Invoice(SupplierInvoiceDTO dto)
        {
            Data = dto;
        }

        /// <summary>
        /// Kept out of the generated columns. PurchaseOrder.GenerateInvoiceLines reads Data.ID from
        /// here to match invoice lines to the selected invoice.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public SupplierInvoiceDTO Data { get => data; set => data = value; }
        /// <summary>
        /// Backing store for every column getter, so it must be non-null before the grid reads any
        /// column.
        /// </summary>
        SupplierInvoiceDTO data { get; set; }

        [Display(Order = 1), DisplayName("Invoice number"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string InvoiceNumber { get => data.InvoiceNumber; }

        /// <summary>
        /// The stored value is treated as UTC and shifted to Danish time before it is formatted as
        /// a date only.
        /// </summary>
        [Display(Order = 2), DisplayName("Invoice date"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string InvoiceDate { get => GetDanishDate(data.InvoiceDate); }

        [Display(Order = 2), DisplayName("Invoice amount"), DisplayFormat(DataFormatString = "{0:F2}"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto), DisplayAlignment(TextAlignment.Right)]
        public decimal InvoiceAmount { get => data.InvoiceAmount; }

        [Display(Order = 2), DisplayName("Added by user"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string CreatedUser { get => data.CreatedUser; }
        [Display(Order = 2), DisplayName("Added date"), DisplayViewLength(UnitType = GridViewLengthUnitType.Auto)]
        public string Created { get => GetDanishDateTime(data.Created); }
    }
}
