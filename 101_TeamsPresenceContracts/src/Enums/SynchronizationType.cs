/*
 * Synchronization directions; PBX_TO_TEAMS is 0 and therefore the default.
 */
namespace TeamsPresence.Contracts.Enums
{
    public enum SynchronizationType
    {
        PBX_TO_TEAMS,
        TEAMS_TO_PBX,
        BOTH
    }
}
