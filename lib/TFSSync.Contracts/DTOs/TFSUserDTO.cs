namespace TFSSync.Contracts.DTOs
{
    /// <summary>
    /// A TFS user. No caller reads or sets a field of it.
    /// </summary>
    public class TFSUserDTO
    {
    }
}
