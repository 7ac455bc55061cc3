/*
 * Plain settable record of one change to a setting value: the ids involved, the column and event,
 * old and new text values, and who edited it when.
 */
using System;

namespace UserSettingsService.Contracts.DTOs
{
    public class UserSettingHistoryDTO
    {
        public int Id { get; set; }
        public int UserSettingValueId { get; set; }
        public int UserSettingId { get; set; }
        public int EmployeeId { get; set; }
        public string ColumnName { get; set; }
        public string Event { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
