/*
 * Audit entry for a change to an overflow rule, keyed by rule, queue and company, with the old and
 * new values held as strings.
 */
using System;

namespace QueueService.Contracts.DTOs
{
    public class QueueOverflowRuleHistoryDTO
    {
        public int Id { get; set; }
        public int QueueOverflowRuleId { get; set; }
        public int QueueId { get; set; }
        public int CompanyId { get; set; }
        public string ColumnName { get; set; }
        public string Event { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
