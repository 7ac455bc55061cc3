/*
 * Carries one order line: quantity, price and monthly fee, each amount with an optional discount
 * and flag, plus a product and an optional communication area.
 */
namespace CustomerContracts.Contracts.DTOs
{
	public class OrderLineDTO
	{
		public virtual int Id { get; set; }
		public virtual int OrderId { get; set; }
		public virtual decimal Quantity { get; set; }
		public virtual decimal Price { get; set; }
		public virtual decimal? Discount { get; set; }
		/// <summary>
		/// IsPercentageDiscount is a nullable bool next to a nullable Discount, so either one can
		/// be unset independently of the other.
		/// </summary>
		public virtual bool? IsPercentageDiscount { get; set; }
		public virtual decimal MonthlyFee { get; set; }
		public virtual decimal? MonthlyFeeDiscount { get; set; }
		public virtual bool? IsPercentageMonthlyFeeDiscount { get; set; }
		public virtual int ProductId { get; set; }
		public virtual int? CommunicationAreaId { get; set; }
		public virtual string Description { get; set; }
		public virtual string Comment { get; set; }
        public virtual ProductDTO Product { get; set; }
        public virtual CommunicationAreaDTO CommunicationArea { get; set; }
	}
}
