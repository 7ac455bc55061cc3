/*
 * Links an employee to a refresh token and email, together with the synchronization state of that
 * link.
 */
using GoogleIntegration.Contracts.Enums;

namespace GoogleIntegration.Contracts.DTOs
{
    public class EmployeeGoogleTokenDTO
    {
        public int Id { get; set; }
        public int EmployeeID { get; set; }
        public string RefreshToken { get; set; }
        public string Email { get; set; }
        public SyncState State { get; set; }
    }
}
