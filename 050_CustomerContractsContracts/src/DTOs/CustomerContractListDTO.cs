/*
 * Returns contracts with their per-group summaries; both lists start empty, so readers get an
 * empty list rather than null.
 */
using System.Collections.Generic;

namespace CustomerContracts.Contracts.DTOs
{
	public class CustomerContractListDTO
	{
		public virtual List<CustomerContractDTO> Contracts { get; set; } = new List<CustomerContractDTO>();
		public virtual List<ContractSummaryDTO> ContractSummaries { get; set; } = new List<ContractSummaryDTO>();
	}
}
