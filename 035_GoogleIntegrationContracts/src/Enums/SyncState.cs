/*
 * Tracks synchronization state, with Normal as the default zero value.
 */
namespace GoogleIntegration.Contracts.Enums
{
    public enum SyncState
    {
        Normal,
        Synchronizing,
        RequiresCleanSynch
    }
}
