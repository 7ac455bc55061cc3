/*
 * Pairs an employee with a followed task group, both as integer ids.
 */
namespace EmployeeService.Contracts.DTOs
{
    public class EmployeeTaskGroupFollowerDTO
    {
        public int Id { get; set; }

        public int EmployeeId { get; set; }

        public int FollowedTaskGroupId { get; set; }
    }
}
