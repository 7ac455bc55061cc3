/*
 * One unique id's transaction row with operator, source, location and status.
 */
using System;
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.StatisticDTO
{
    public class UniqueWareStatLineDTO : IStatLine
    {
        public int WlOperatorID { get; set; }
        /// <summary>
        /// SourceType is a plain int, not the SourceType enum, so comparisons need a cast such as
        /// (int)SourceType.Order.
        /// </summary>
        public int SourceType { get; set; }
        public int SourceID { get; set; }
        public TransactionType TransactionType { get; set; }
        public string UniqueID { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int LocationID { get; set; }
        public string LocationName { get; set; }
        public Status Status { get; set; }
        public DateTime TransactionDate { get; set; }
    }
}
