/*
 * Records one change in a customer contract's expenditure, with the old and new amounts and the
 * date range covered.
 */
namespace ContractRating.Contracts.DTOs {
	using System;

	public class ContractExpenditureHistoryDTO {
		public int Id { get; set; }
		public int CustomerContractId { get; set; }
		public decimal OldExpenditure { get; set; }
		public decimal NewExpenditure { get; set; }
		public DateTime FromDate { get; set; }
		public DateTime ToDate { get; set; }
	}
}
