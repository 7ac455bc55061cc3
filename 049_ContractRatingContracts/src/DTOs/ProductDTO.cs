/*
 * Carries a product with one-off and monthly sale and cost prices, a group, an economic product
 * id, and its price entries and service codes.
 */
namespace ContractRating.Contracts.DTOs {
	using System.Collections.Generic;

	public class ProductDTO {
		public int Id { get; set; }
		public int WLOperatorId { get; set; }
		public string Name { get; set; }
		public decimal Price { get; set; }
		public decimal MonthlyFee { get; set; }
		public decimal CostPrice { get; set; }
		public decimal MonthlyCost { get; set; }
		public string Description { get; set; }
		public int ProductGroupId { get; set; }
		public string EconomicProductId { get; set; }

        /// <summary>
        /// Prices and ProductServiceCodes are virtual and uninitialized, so they may be null.
        /// </summary>
        public virtual ICollection<ProductPriceDTO> Prices { get; set; }
        public virtual ICollection<ProductServiceCodeDTO> ProductServiceCodes { get; set; }
	}
}
