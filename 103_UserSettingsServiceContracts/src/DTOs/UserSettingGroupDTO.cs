using System;

namespace UserSettingsService.Contracts.DTOs
{
    /// <summary>
    /// A named group of user settings, as the user settings service sends and takes it. Settings
    /// join a group through UserSettingGroupLinkDTO.
    /// </summary>
    public class UserSettingGroupDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
