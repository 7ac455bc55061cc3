/*
 * Explicit values start at 1, so default(Platform) is 0, which is no named member.
 */
namespace TeamsPresence.Contracts.Enums
{
    public enum Platform
    {
        TEAMS = 1,
        PBX = 2
    }
}
