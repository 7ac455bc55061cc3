/*
 * Carries one link between an employee id and a followed company id.
 */
namespace TaskService.Contracts.DTOs
{
    public class EmployeeCompanyFollowerDTO
    {
        public int Id { get; set; }
        public int EmployeeId { get; set; }
        public int FollowedCompanyId { get; set; }
    }
}
