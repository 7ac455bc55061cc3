/*
 * Carries one link between an employee id and another employee they follow.
 */
namespace TaskService.Contracts.DTOs
{
    public class EmployeeTaskFollowerDTO
    {
        public int Id { get; set; }
        public int EmployeeId { get; set; }
        public int FollowedEmployeeId { get; set; }
    }
}
