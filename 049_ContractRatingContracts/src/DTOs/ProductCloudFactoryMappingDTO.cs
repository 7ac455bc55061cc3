/*
 * Maps a product per operator to a recursion term and a billing term, both stored as whole
 * numbers.
 */
namespace ContractRating.Contracts.DTOs {
	public class ProductCloudFactoryMappingDTO {
		public int Id { get; set; }
		public int WLOperatorId { get; set; }
		public int ProductId { get; set; }
		public int RecursionTerm { get; set; }
		public int BillingTerm { get; set; }
	}
}
