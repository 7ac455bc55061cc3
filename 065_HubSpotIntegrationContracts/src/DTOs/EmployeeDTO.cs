/*
 * Pairs an employee number with the number of its company.
 */
namespace HubSpotIntegration.Contracts.DTOs
{
    public class EmployeeDTO
    {
        public int EmployeeId { get; set; }
        public int CompanyId { get; set; }
    }
}
