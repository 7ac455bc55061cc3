/*
 * Ties an employee identifier to the company it belongs to.
 */
namespace PhoneActionsHandler.Contracts.DTOs
{
    public class EmployeeDTO
    {
        public int EmployeeId { get; set; }
        public int CompanyId { get; set; }
    }
}
