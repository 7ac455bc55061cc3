/*
 * Plain settable record of one layout change: the column and event, old and new values as text,
 * the layout's kinds, and who edited it when.
 */
using System;
using UserSettingsService.Contracts.Enums;

namespace UserSettingsService.Contracts.DTOs
{
    public class UserLayoutHistoryDTO
    {
        public int Id { get; set; }
        public int UserLayoutId { get; set; }
        public int EmployeeId { get; set; }
        public ClientType ClientType { get; set; }
        public LayoutType LayoutType { get; set; }
        public string ColumnName { get; set; }
        public string Event { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        /// <summary>
        /// There is no Created pair here, unlike UserLayoutDTO; only the last-edit stamp is kept.
        /// </summary>
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
