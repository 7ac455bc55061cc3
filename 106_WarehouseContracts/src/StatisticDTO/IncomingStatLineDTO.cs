/*
 * One product's incoming figures for a supplier and operator over a date range.
 */
using System;

namespace Warehouse.Contracts.StatisticDTO
{
    public class IncomingStatLineDTO : IStatLine
    {
        /// <summary>
        /// Leaves every field at its default, so strings such as UniqueId are null here.
        /// </summary>
        public IncomingStatLineDTO()
        {
        }

        /// <summary>
        /// Argument order is product, dates, supplier, then operator; counts start at zero and
        /// UniqueId at an empty string, so (7, "A", from, to, 3, "S", 1, "W") gives Quantity 0,
        /// TotalCost 0 and an empty UniqueId.
        /// </summary>
        public IncomingStatLineDTO(int productId, string productName, DateTime from, DateTime to, int supplier, string supplierName, int wlOperator, string wlName)
        {
            ProductId = productId;
            ProductName = productName;
            Supplier = supplier;
            SupplierName = supplierName;
            FromDate = from;
            ToDate = to;
            Quantity = 0;
            AverageCost = decimal.Zero;
            TotalCost = decimal.Zero;
            UniqueId = string.Empty;
            WlOperatorID = wlOperator;
            WlOperatorName = wlName;
        }

        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int WlOperatorID { get; set; }
        public string WlOperatorName { get; set; }

        public int Supplier { get; set; }
        public string SupplierName { get; set; }
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int Quantity { get; set; }
        public decimal AverageCost { get; set; }
        public decimal TotalCost { get; set; }
        public string UniqueId { get; set; }
    }
}
