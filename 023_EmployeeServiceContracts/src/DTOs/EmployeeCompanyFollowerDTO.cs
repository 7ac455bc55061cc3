/*
 * Pairs an employee with a company they follow, both as required integer ids.
 */
namespace EmployeeService.Contracts.DTOs
{
    public class EmployeeCompanyFollowerDTO
    {
        public int Id { get; set; }

        public int EmployeeId { get; set; }

        public int FollowedCompanyId { get; set; }
    }
}
