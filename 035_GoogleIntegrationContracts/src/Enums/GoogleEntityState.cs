/*
 * Marks a contact as unchanged, deleted, modified or added; Unchanged is the default.
 */
namespace GoogleIntegration.Contracts.Enums
{
    public enum GoogleEntityState
    {
        Unchanged,
        Deleted,
        Modified,
        Added,
    }
}
