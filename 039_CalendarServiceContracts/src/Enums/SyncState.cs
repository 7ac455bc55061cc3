/*
 * Names the sync states; Normal is zero and so the default.
 */
namespace CalendarService.Contracts.Enums
{
    public enum SyncState
    {
        Normal = 0,
        Synchronizing = 1,
        RequiresCleanSynch = 2
    }
}
