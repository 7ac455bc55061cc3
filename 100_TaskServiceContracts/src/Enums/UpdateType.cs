/*
 * NONE is 0 and therefore the default, so an UpdateType that is never set, such as NameUpdateType,
 * reads as NONE.
 */
namespace TaskService.Contracts.Enums
{
    public enum UpdateType
    {
        NONE = 0,
        BEGINNING = 1,
        REPLACE = 2,
        END = 3
    }
}
