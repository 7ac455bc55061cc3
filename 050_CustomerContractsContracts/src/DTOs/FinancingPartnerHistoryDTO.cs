/*
 * Records one change to a partner: which column, what event, the old and new values as strings,
 * and who edited it and when.
 */
using System;

namespace CustomerContracts.Contracts.DTOs
{
    public class FinancingPartnerHistoryDTO
    {
        public int Id { get; set; }
        public int PartnerId { get; set; }
        public string ColumnName { get; set; }
        public string Event { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
