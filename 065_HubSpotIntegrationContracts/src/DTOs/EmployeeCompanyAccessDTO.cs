/*
 * Links a company to an optional employee company and employee, with a nullable no-access flag.
 */
namespace HubSpotIntegration.Contracts.DTOs
{
    public class EmployeeCompanyAccessDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public int? EmployeeCompanyId { get; set; }
        public int? EmployeeId { get; set; }
        /// <summary>
        /// Holds three states: true, false, or null when unset.
        /// </summary>
        public bool? HasNoAccess { get; set; }
    }
}
