/*
 * Lists the kinds of action that an automation step or a log entry can carry.
 */
namespace PhoneActionsHandler.Contracts.Enums
{
    public enum ActionType
    {
        COPY_VALUE = 0,
        DND_ON = 1,
        DND_OFF = 2,
        PAUSE_ON = 3,
        PAUSE_OFF = 4,
    }
}
