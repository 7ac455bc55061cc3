/*
 * Plain settable data pairing a group id with a setting id, with creation and last-edit stamps and
 * no validation.
 */
using System;

namespace UserSettingsService.Contracts.DTOs
{
    public class UserSettingGroupLinkDTO
    {
        public int Id { get; set; }
        public int GroupId { get; set; }
        public int SettingId { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
