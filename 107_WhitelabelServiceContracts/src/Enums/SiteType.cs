/*
 * Site kinds numbered from 1 with 3 unused, so 0, the default, and 3 have no named member.
 */
namespace WhitelabelService.Contracts.Enums
{
    public enum SiteType
    {
        COMMUNICATOR = 1,
        IPOFFICE = 2,
        COMMUNICATOR_BETA = 4,
        EVENT_PROGRAM = 5,
        PBXSUPERVISOR = 6,
        SERVERPICKER = 7,
        ALDENTEMONITORING = 8,
        DEVJOBS = 9,
        IDENTITY = 10,
        MIN_SIDE = 11,
        COMMUNICATOR_ZENRANIX = 12,
        MYUNIVERSE = 13
    }
}
