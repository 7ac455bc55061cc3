/*
 * Carries one change in a customer contract's expenditure: the old and new amounts and the dates
 * the change spans.
 */
using System;

namespace CustomerContracts.Contracts.DTOs
{
    public class ContractExpenditureHistoryDTO
    {
        public int Id { get; set; }
        public int CustomerContractId { get; set; }
        public decimal OldExpenditure { get; set; }
        public decimal NewExpenditure { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
