namespace GoogleIntegration.Contracts.DTOs
{
    /// <summary>
    /// One contact of a ContactsResponseDTO; no caller reads its members, so none are declared.
    /// </summary>
    public class GoogleContactFormattedDTO
    {
    }
}
