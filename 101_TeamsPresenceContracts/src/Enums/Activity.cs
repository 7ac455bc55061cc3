/*
 * Implicit values run from 0 to 3, so the default is Available.
 */
namespace TeamsPresence.Contracts.Enums
{
    public enum Activity
    {
        Available,
        InACall,
        InAConferenceCall,
        Away,
    }
}
