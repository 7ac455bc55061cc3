/*
 * Bundles a list of overdraft reports with a stored total amount.
 */
namespace ContractRating.Contracts.DTOs {
	using System.Collections.Generic;

	public class OverdraftReportsDTO {
		public decimal TotalAmount { get; set; }
		public List<OverdraftReportDTO> OverdraftReports { get; set; }
	}
}
