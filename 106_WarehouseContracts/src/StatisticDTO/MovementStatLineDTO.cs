/*
 * One transaction row for product statistics: the transaction's type, description, date and user,
 * the product's total units, average price and warehouse value, and the units and value the
 * transaction affected.
 */
using System;
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.StatisticDTO
{
    public class MovementStatLineDTO : IStatLine
    {
        public TransactionType TransactionType { get; set; }
        public string TransactionDescription { get; set; }
        public DateTime TransactionDate { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int TotalUnits { get; set; }
        public decimal AveragePrice { get; set; }
        public decimal WarehouseValue { get; set; }
        public int AffectedUnits { get; set; }
        public decimal LineValue { get; set; }
        public int SourceId { get; set; }
        public string TransactionUser { get; set; }
    }
}
