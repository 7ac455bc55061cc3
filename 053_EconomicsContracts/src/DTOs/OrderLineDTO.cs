/*
 * Describes one order line for a product, with quantity, price, an optional discount, a monthly
 * fee with its own optional discount, and DBSalesman and DBCoSalesman values.
 */
namespace Economics.Contracts.DTOs
{
    public class OrderLineDTO
    {
        public int Id { get; set; }
        public int? Sort { get; set; }
        public int OrderId { get; set; }
        public int ProductId { get; set; }
        public string Description { get; set; }
        public string Comment { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal? Discount { get; set; }
        /// <summary>
        /// Each IsPercentage flag sits beside its discount field; this type only stores them and
        /// computes no discounted price.
        /// </summary>
        public bool? IsPercentageDiscount { get; set; }
        public decimal MonthlyFee { get; set; }
        public decimal? MonthlyFeeDiscount { get; set; }
        public bool? IsPercentageMonthlyFeeDiscount { get; set; }
        public decimal? DBSalesman { get; set; }
        public decimal? DBCoSalesman { get; set; }
    }
}
