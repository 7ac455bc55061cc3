/*
 * Slim list view of a purchase order, holding same-named fields as PurchaseOrderDTO without lines,
 * transactions or edit stamps.
 */
using System;
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.DTO
{
    public class PurchaseOrderOverviewDTO
    {
        public int Id { get; set; }
        public string Supplier { get; set; }
        public decimal TotalCost { get; set; }
        public DateTime? ConcludedDate { get; set; }
        public string InvoiceNumber { get; set; }
        public PurchaseOrderType PurchaseOrderType { get; set; }
        public DateTime Created { get; set; }
        public int SourceId { get; set; }
    }
}
