/*
 * Assigns each named function a fixed number; the values fall in two separate runs, 10252–10257
 * and 10440–10442.
 */
namespace UserSettingsService.Contracts.Enums
{
    public enum IdentityFunction
    {
        UserSettingsService_UserLayout_History_Others = 10252,
        UserSettingsService_UserSettingValue_History_Others = 10254,
        /// <summary>
        /// 10253 is declared after 10254; each value comes from its literal, not its position.
        /// </summary>
        UserSettingsService_UserSetting_History = 10253,
        UserSettingsService_UserSetting_Get = 10255,
        UserSettingsService_UserSetting_Edit = 10256,
        UserSettingsService_UserSetting_Delete = 10257,
        UserSettingsService_UserSettingGroup_Get = 10440,
        UserSettingsService_UserSettingGroup_Edit = 10441,
        UserSettingsService_UserSettingGroup_Delete = 10442,
    }
}
