/*
 * Names a sync outcome, with Unknown as the zero default.
 */
namespace Economics.Contracts.Enums
{
    public enum EconomicSyncType
    {
        Unknown = 0,
        Created = 1,
        Updated = 2,
        ReNumbered = 3,
        Deleted = 4
    }
}
