/*
 * Call states numbered implicitly from 0, so an unset value is UNKNOWN.
 */
namespace TeamsPresence.Contracts.Enums
{
    public enum State
    {
        UNKNOWN,
        DOWN,
        OFFHOOK,
        DIALING,
        RING,
        RINGING,
        UP,
        BUSY,
        HANGUP
    }
}
