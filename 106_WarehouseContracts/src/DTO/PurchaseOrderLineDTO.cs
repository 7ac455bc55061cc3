/*
 * One product line on a purchase order with ordered and received amounts, unit cost, deviation and
 * an optional discount.
 */
namespace Warehouse.Contracts.DTO
{
    public class PurchaseOrderLineDTO
    {
        /// <summary>
        /// Starts Product as an empty ProductDTO so it is not null on a new line.
        /// </summary>
        public PurchaseOrderLineDTO()
        {
            Product = new ProductDTO();
        }

        public int Id { get; set; }
        public int PurchaseOrderID { get; set; }
        public int ProductID { get; set; }
        public int Amount { get; set; }
        public int ReceivedAmount { get; set; }
        public decimal PerUnitCost { get; set; }
        public int Deviation { get; set; }
        public int? Discount { get; set; }
        public ProductDTO Product { get; set; }
    }
}
