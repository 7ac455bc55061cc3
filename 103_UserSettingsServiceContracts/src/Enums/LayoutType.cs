/*
 * Two layout kinds; LAYOUT is 0, so an unset value reads as LAYOUT.
 */
namespace UserSettingsService.Contracts.Enums
{
    public enum LayoutType
    {
        LAYOUT = 0,
        SETUP = 1,
    }
}
