/*
 * Pairs an employee id with the id of that employee's company.
 */
namespace EmployeeStateSystem.Contracts.DTOs
{
    public class EmployeeDTO
    {
        public int EmployeeId { get; set; }

        public int CompanyId { get; set; }

    }
}
