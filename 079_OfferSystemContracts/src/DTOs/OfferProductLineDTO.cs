/*
 * Describes one priced product line of an offer, linked to an order line. It has a one-off price
 * and a monthly price, and each price has an optional discount with its own percentage flag.
 */
namespace OfferSystem.Contracts.DTOs
{
    public class OfferProductLineDTO
    {
        public int Id { get; set; }
        public int OfferId { get; set; }
        public int OrderLineId { get; set; }
        public int Position { get; set; }
        public string Text { get; set; }
        public string ProductDescrtiption { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Discount is nullable, so no discount is distinct from zero. Total is a settable value:
        /// this class does not derive it from Quantity, Price or Discount.
        /// </summary>
        public decimal? Discount { get; set; }
        public bool IsPercentageDiscount { get; set; }
        public decimal Total { get; set; }
        public decimal MonthlyPrice { get; set; }
        public decimal? MonthlyDiscount { get; set; }
        /// <summary>
        /// The monthly side mirrors the one-off side, and MonthlyTotal is likewise stored rather
        /// than computed.
        /// </summary>
        public bool IsMonethlyPercentageDiscount { get; set; }
        public decimal MonthlyTotal { get; set; }
    }
}
