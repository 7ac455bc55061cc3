/*
 * Phone kinds numbered 1 to 3; none is 0, so an unset value names nothing.
 */
namespace UserSettingsService.Contracts.Enums
{
    public enum PhoneType
    {
        EXTENSION = 1,
        MOBILE=2,
        DDI = 3
    }
}
