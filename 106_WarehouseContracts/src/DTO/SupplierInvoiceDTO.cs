using System;
using System.Collections.Generic;

namespace Warehouse.Contracts.DTO
{
    /// <summary>
    /// A supplier's invoice booked against one purchase order. InvoiceAmount is stored as given;
    /// it need not equal the sum of the lines.
    /// </summary>
    public class SupplierInvoiceDTO
    {
        public int ID { get; set; }
        public int PurchaseOrderID { get; set; }
        public string InvoiceNumber { get; set; }
        public DateTime InvoiceDate { get; set; }
        public decimal InvoiceAmount { get; set; }
        public string CreatedUser { get; set; }
        public DateTime Created { get; set; }

        public List<SupplierInvoiceLineDTO> InvoiceLines { get; set; }
    }
}
