/*
 * Links a contract to an older contract by id, with virtual references to both contract objects.
 */
namespace ContractRating.Contracts.DTOs {
	public class CustomerContractRedeemDTO {
		public int Id { get; set; }
		public int ContractId { get; set; }
		public int OldContractId { get; set; }
		public virtual CustomerContractDTO Contract { get; set; }
		public virtual CustomerContractDTO OldContract { get; set; }
	}
}
