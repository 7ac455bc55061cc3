/*
 * Lists the events that can start an automation: call and conversation stages and desktop session
 * events.
 */
namespace PhoneActionsHandler.Contracts.Enums
{
    public enum StartType
    {
        CALL_START = 0,
        CALL_END = 1,
        CONVERSATION_START = 2,
        DESKTOP_LOCKED = 3,
        DESKTOP_UNLOCKED = 4,
        DESKTOP_LOGOFF = 5,
        DESKTOP_SHUTDOWN = 6,
        DESKTOP_STARTUP = 7,
        /// <summary>
        /// CONVERSATION_END is last at 8, apart from CONVERSATION_START at 2.
        /// </summary>
        CONVERSATION_END = 8,
    }
}
