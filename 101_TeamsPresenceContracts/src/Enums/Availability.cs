/*
 * Implicit values run from 0 to 2, so the default is Available.
 */
namespace TeamsPresence.Contracts.Enums
{
    public enum Availability
    {
        Available,
        Busy,
        Away,
    }
}
