/*
 * Sums units per product for listing, with the product's optional IdType.
 */
using Warehouse.Contracts.Enums;

namespace Warehouse.Contracts.DTO
{
    public class WareOverviewDTO
    {
        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public IdType? IdType { get; set; }
        public int Units { get; set; }
    }
}
