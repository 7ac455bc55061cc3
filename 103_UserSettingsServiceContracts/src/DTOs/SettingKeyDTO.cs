using System;

namespace UserSettingsService.Contracts.DTOs
{
    /// <summary>
    /// A user setting's key (its name), as the user settings service sends and takes it. The
    /// values per employee are UserSettingDTO rows pointing at it by UserSettingId.
    /// </summary>
    public class SettingKeyDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
