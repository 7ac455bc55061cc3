/*
 * Pairs an employee with another employee they follow, by integer id.
 */
namespace EmployeeService.Contracts.DTOs
{
    public class EmployeeTaskFollowerDTO
    {
        public int Id { get; set; }

        public int EmployeeId { get; set; }

        public int FollowedEmployeeId { get; set; }
    }
}
