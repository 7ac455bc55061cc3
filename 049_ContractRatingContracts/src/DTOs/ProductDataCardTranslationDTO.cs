/*
 * Maps a data card number and operator id to a product id.
 */
namespace ContractRating.Contracts.DTOs {
	public class ProductDataCardTranslationDTO {
		public int DataCard { get; set; }
		public int WlOperatorId { get; set; }
		public int ProductId { get; set; }
	}
}
