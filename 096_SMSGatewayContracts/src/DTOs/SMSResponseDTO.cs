namespace SMSGateway.Contracts.DTOs
{
    /// <summary>
    /// Send result of one message in a TotalResponseDTO; no caller reads its members, so none are
    /// declared.
    /// </summary>
    public class SMSResponseDTO
    {
    }
}
