/*
 * Plain data holder for one recorded calendar change: calendar, company and extension, the column
 * and event, old and new values, editor and time.
 */
using System;

namespace CalendarService.Contracts.DTOs
{
    public class CalendarHistoryDTO
    {
        public int Id { get; set; }
        public int CalendarId { get; set; }
        public int CompanyId { get; set; }
        public decimal Extension { get; set; }
        public string ColumnName { get; set; }
        public string Event { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
