/*
 * Marks the edit state of an object. Unchanged is 0, so it is the default value.
 */
namespace CustomerContracts.Layout
{
    public enum ObjectState
    {
        Unchanged,
        Modified,
        Added,
        Deleted
    }
}
