/*
 * Holds one per-company flag for whether contract details are shown.
 */
namespace ContractRating.Contracts.DTOs {
	public class CompanyConfigurationDTO {
		public int CompanyId { get; set; }
		public bool ShowContractDetails { get; set; }
	}
}
