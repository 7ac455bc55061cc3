using System;

namespace Warehouse.Contracts.StatisticDTO
{
    /// <summary>
    /// What left the warehouse for one product and operator in a period: quantity, average and
    /// total cost.
    /// </summary>
    public class OutgoingStatLineDTO : IStatLine
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int WlOperator { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int Quantity { get; set; }
        public decimal AverageCost { get; set; }
        public decimal TotalCost { get; set; }
    }
}
