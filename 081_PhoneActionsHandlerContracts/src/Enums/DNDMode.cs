/*
 * A two-state DND setting in which ON is 0, so a default value reads as ON.
 */
namespace PhoneActionsHandler.Contracts.Enums
{
    public enum DNDMode
    {
        ON = 0,
        OFF = 1,
    }
}
