/*
 * RATING_STARTED_EVENT is 0, so an unset MigrationType reads as it.
 */
namespace Statistics.Contracts.Enums
{
    public enum MigrationType
    {
        RATING_STARTED_EVENT = 0,
        RATING_FINISHED_EVENT = 1,
    }
}
