/*
 * Describes one order line, linked by OrderId and placed by SortKey, with product, quantity,
 * prices, discount and a Manually flag.
 */
namespace Economics.Contracts.DTOs
{
    public class EconomicOrderLineDTO
    {
        public int Id { get; set; }
        public int OrderId { get; set; }
        public int SortKey { get; set; }
        public string Description { get; set; }
        public string ProductNumber { get; set; }
        /// <summary>
        /// Quantity through LineNumber are nullable, so unset values arrive as null.
        /// </summary>
        public decimal? Quantity { get; set; }
        public decimal? UnitPrice { get; set; }
        public decimal? Discount { get; set; }
        public decimal? TotalPrice { get; set; }
        public int? LineNumber { get; set; }
        public bool Manually { get; set; }
    }

}
