/*
 * Sums an ordered quantity per product; Quantity is decimal here, while delivery lines count whole
 * units.
 */
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.DTO
{
    public class OrderedProductDTO
    {
        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public decimal Quantity { get; set; }
        public IdType? IdType { get; set; }
        public int WlOperatorID { get; set; }
    }
}
