namespace BackendService.OCH.Contracts.DTO.Transport.Enums
{
    /// <summary>
    /// No value of this enum is named anywhere in the program; it is carried through the DTOs and
    /// service calls as received.
    /// </summary>
    public enum PortingCase
    {
    }
}
