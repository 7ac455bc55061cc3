/*
 * Carries a purchase order with supplier, cost, conclusion and edit stamps, plus its lines,
 * supplier transactions and invoices.
 */
using System;
using System.Collections.Generic;
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.DTO
{
    public class PurchaseOrderDTO
    {
        /// <summary>
        /// Only the line and transaction lists are created here; Invoices stays null until
        /// assigned, so readers must check it before use.
        /// </summary>
        public PurchaseOrderDTO()
        {
            PurchaseOrderLines = new List<PurchaseOrderLineDTO>();
            SupplierTransactions = new List<SupplierTransactionDTO>();
        }

        public int Id { get; set; }
        public string Supplier { get; set; }
        public string InvoiceNumber { get; set; }
        public decimal TotalCost { get; set; }
        public DateTime? ConcludedDate { get; set; }
        public string ConcludedByUser { get; set; }
        public string CreatedUser { get; set; }
        public DateTime Created { get; set; }
        public string LastEditUser { get; set; }
        public DateTime LastEdit { get; set; }
        public int WlOperatorID { get; set; }
        public int SourceId { get; set; }
        /// <summary>
        /// Nullable; null means no other purchase order is referenced.
        /// </summary>
        public int? ReturnReferenceId { get; set; }
        /// <summary>
        /// Defaults to 0, which is none of PurchaseOrder, BuyBack or ReturnOrder, until set.
        /// </summary>
        public PurchaseOrderType PurchaseOrderType { get; set; }

        public List<PurchaseOrderLineDTO> PurchaseOrderLines { get; set; }
        public List<SupplierTransactionDTO> SupplierTransactions { get; set; }
        public List<SupplierInvoiceDTO> Invoices { get; set; }
    }
}
