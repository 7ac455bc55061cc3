/*
 * Each feature's ON value is even and its OFF value is the next odd number.
 */
namespace EmployeeStateSystem.Contracts.Enums
{
    public enum PhoneActionType
    {
        DND_ON          = 0,
        DND_OFF         = 1,
        PAUSE_ON        = 2,
        PAUSE_OFF       = 3,
        CFWD_ON         = 4,
        CFWD_OFF        = 5,
        DUO_ON          = 6,
        DUO_OFF         = 7
    }
}
