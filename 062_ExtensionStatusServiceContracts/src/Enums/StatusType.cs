/*
 * Status kinds numbered by declaration order from DND 0 to PAUSE 4, so DND is the default value.
 */
namespace ExtensionStatusService.Contracts.Enums
{
    public enum StatusType
    {
        DND,
        CFWD,
        DUAL,
        NO_CALL,
        PAUSE
    }
}
