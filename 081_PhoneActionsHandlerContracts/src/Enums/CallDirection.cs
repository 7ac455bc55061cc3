/*
 * Names the call direction an automation applies to; 0 means any.
 */
namespace PhoneActionsHandler.Contracts.Enums
{
    public enum CallDirection
    {
        Any = 0,
        IncommingCall = 1,
        OutgoingCall = 2
    }
}
