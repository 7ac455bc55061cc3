namespace TFSSync.Contracts.DTOs
{
    /// <summary>
    /// A change to a TFS work item, to be synced back to its task. No caller reads or sets a field of it.
    /// </summary>
    public class WorkItemUpdateDTO
    {
    }
}
