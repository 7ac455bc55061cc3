/*
 * Carries a company and three separate periods (period, contract period and usage period) for a
 * manual rerun.
 */
namespace ContractRating.Contracts.DTOs {
	using System;

	public class ManualRerun {
		public DateTime Period { get; set; }
		public DateTime ContractPeriod { get; set; }
		public DateTime UsagePeriod { get; set; }
		public int CompanyId { get; set; }
	}
}
