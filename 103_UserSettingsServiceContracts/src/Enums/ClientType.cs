/*
 * Client kinds with fixed numbers; none is 0, so an unset value matches no member.
 */
namespace UserSettingsService.Contracts.Enums
{
    public enum ClientType
    {
        IPOFFICE = 1,
        MYUNIVERSE = 2,
    }
}
