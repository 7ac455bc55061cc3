/*
 * Carries one order line with quantity, a one-off price and a monthly fee. Each has an optional
 * discount, and a nullable flag marks whether that discount is a percentage.
 */
namespace ContractRating.Contracts.DTOs {
	public class OrderLineDTO {
		public int Id { get; set; }
		public int OrderId { get; set; }
		public decimal Quantity { get; set; }
		public decimal Price { get; set; }
		public decimal? Discount { get; set; }
		public bool? IsPercentageDiscount { get; set; }
		public decimal MonthlyFee { get; set; }
		public decimal? MonthlyFeeDiscount { get; set; }
		public bool? IsPercentageMonthlyFeeDiscount { get; set; }
		public int ProductId { get; set; }
		public int? CommunicationAreaId { get; set; }
		public string Description { get; set; }

		/// <summary>
		/// Product is not initialized here and may be null.
		/// </summary>
		public ProductDTO Product { get; set; }
	}
}
