namespace TFSSync.Contracts.DTOs
{
    /// <summary>
    /// A TFS backlog. No caller reads or sets a field of it.
    /// </summary>
    public class BacklogDTO
    {
    }
}
