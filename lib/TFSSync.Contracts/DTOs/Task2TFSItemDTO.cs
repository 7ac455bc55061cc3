namespace TFSSync.Contracts.DTOs
{
    /// <summary>
    /// A task to create as a work item in TFS. No caller reads or sets a field of it.
    /// </summary>
    public class Task2TFSItemDTO
    {
    }
}
