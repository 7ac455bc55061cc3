/*
 * Links an employee to a company location by their two ids, with its own row id.
 */
namespace DDIService.Contracts.DTOs
{
    public class EmployeeCompanyLocationDTO
    {
        public int EmployeeCompanyLocationId { get; set; }
        public int EmployeeId { get; set; }
        public int CompanyLocationId { get; set; }
    }
}
