/*
 * Carries one link between an employee id and a followed task group id.
 */
namespace TaskService.Contracts.DTOs
{
    public class EmployeeTaskGroupFollowerDTO
    {
        public int Id { get; set; }
        public int EmployeeId { get; set; }
        public int FollowedTaskGroupId { get; set; }
    }
}
