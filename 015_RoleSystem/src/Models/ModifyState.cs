namespace RoleSystem.Models
{
    /// <summary>
    /// Edit state of a role, function or node; only Changed, Create and Delete entries are sent
    /// when saving. Unchanged, Added and Deleted are the names the employee role wizard uses.
    /// </summary>
    public enum ModifyState
    {
        UnModified,
        Changed,
        Create,
        Delete,
        Unchanged,
        Added,
        Deleted
    }
}
