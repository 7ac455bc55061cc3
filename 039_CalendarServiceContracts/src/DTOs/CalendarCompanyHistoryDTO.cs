/*
 * Plain data holder for one recorded change: the column, event, old and new values as strings, and
 * the editing user and time.
 */
using System;
using CalendarService.Contracts.Enums;

namespace CalendarService.Contracts.DTOs
{
    public class CalendarCompanyHistoryDTO
    {
        public int Id { get; set; }
        public int CalendarCompanyId { get; set; }
        public int CompanyId { get; set; }
        public int WLOperatorId { get; set; }

        public string ColumnName { get; set; }
        public string Event { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }

        /// <summary>
        /// Not nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
