/*
 * Plain settable data holding one employee's string value for a setting id, with creation and
 * last-edit stamps; no checks are made here.
 */
using System;

namespace UserSettingsService.Contracts.DTOs
{
    public class UserSettingDTO
    {
        public int Id { get; set; }
        public int UserSettingId { get; set; }
        public int EmployeeId { get; set; }
        public string Value { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
