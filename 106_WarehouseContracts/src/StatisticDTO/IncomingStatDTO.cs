/*
 * Totals incoming purchases for one supplier and operator over a date range; Supplier is an int id
 * beside its SupplierName.
 */
using System;
using Warehouse.Contracts.Enums;


namespace Warehouse.Contracts.StatisticDTO
{
    public class IncomingStatDTO
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int WlOperatorId { get; set; }
        public string WlOperatorName { get; set; }
        public decimal TotalPrice { get; set; }
        public int Supplier { get; set; }
        public string SupplierName { get; set; }
    }
}
