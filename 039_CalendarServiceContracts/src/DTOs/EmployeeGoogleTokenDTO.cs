/*
 * Plain data holder for an employee's email address and Google token string, tagged with a sync
 * state.
 */
using CalendarService.Contracts.Enums;

namespace CalendarService.Contracts.DTOs
{
    public class EmployeeGoogleTokenDTO
    {
        public int Id { get; set; }
        public int EmployeeGoogleTokenId { get; set; }
        public int EmployeeId { get; set; }
        public int CompanyId { get; set; }
        public string EmailAddress { get; set; }
        public string GoogleToken { get; set; }
        /// <summary>
        /// Defaults to Normal, the enum's zero member.
        /// </summary>
        public SyncState State { get; set; }
    }
}
