namespace TFSSync.Contracts.DTOs
{
    /// <summary>
    /// A TFS iteration. No caller reads or sets a field of it.
    /// </summary>
    public class IterationDTO
    {
    }
}
