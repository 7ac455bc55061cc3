/*
 * Records one receipt of goods against a purchase order at a location, with counted wares per line
 * and per-unique-id details.
 */
using System;
using System.Collections.Generic;

namespace Warehouse.Contracts.DTO
{
    public class SupplierTransactionDTO
    {
        public int ID { get; set; }
        public int PurchaseOrderID { get; set; }
        public DateTime ReceivedDate { get; set; }
        public int LocationID { get; set; }
        public string TransactionUser { get; set; }
        public DateTime TransactionDate { get; set; }
        public int WLOperatorID { get; set; }
        /// <summary>
        /// With no constructor, both lists are null until assigned.
        /// </summary>
        public List<SupplierTransactionWareDTO> SupplierTransactionWares { get; set; }
        public List<SupplierTransactionDetailDTO> SupplierTransactionDetails { get; set; }
    }
}
