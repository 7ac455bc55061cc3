/*
 * One audit entry for a queue change: the column and event, the old and new values as strings, and
 * who made the change and when.
 */
using System;

namespace QueueService.Contracts.DTOs
{
    public class QueueHistoryDTO
    {
        public int Id { get; set; }
        public int QueueId { get; set; }
        public decimal Extension { get; set; }
        public int CompanyId { get; set; }
        public string ColumnName { get; set; }
        public string Event { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
