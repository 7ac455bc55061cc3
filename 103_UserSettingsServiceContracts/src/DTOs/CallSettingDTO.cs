/*
 * Plain settable data linking a setting, an employee and a phone to a string value, plus creation
 * and last-edit stamps.
 */
using System;
using UserSettingsService.Contracts.Enums;

namespace UserSettingsService.Contracts.DTOs
{
    public class CallSettingDTO
    {
        public int Id { get; set; }
        public int SettingId { get; set; }
        public int EmployeeId { get; set; }
        /// <summary>
        /// A new instance holds 0 here, which matches no PhoneType member.
        /// </summary>
        public PhoneType PhoneType { get; set; }
        public int PhoneId { get; set; }
        public string Value { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
