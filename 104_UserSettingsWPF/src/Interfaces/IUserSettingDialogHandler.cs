using System.Collections.Generic;
using Telerik.Windows.Controls;
using UserSettingsWPF.Presentations;
using WPFDialogs.DialogResults;

namespace UserSettingsWPF.Interfaces
{
    /// <summary>
    /// Opens the edit dialogs of the user settings screens; the row passed in is edited in place.
    /// </summary>
    public interface IUserSettingDialogHandler
    {
        DialogResult<SettingKey> ShowEditSettingKey(SettingKey value, string title, Theme theme);
        DialogResult<UserSettingGroup> ShowEditUserSettingGroup(UserSettingGroup value, string title, Theme theme);
        DialogResult<UserSettingGroupLink> ShowEditUserSettingGroupLink(UserSettingGroupLink value, List<UserSettingGroup> groups, List<SettingKey> settingKeys, string title, Theme theme);
    }
}
