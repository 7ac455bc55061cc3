/*
 * Links a task id to a follower whose EmployeeID may be null.
 */
namespace TaskService.Contracts.DTOs
{
    public class TaskFollowerDTO
    {
        public int Id { get; set; }
        public int TaskId { get; set; }
        public int? EmployeeID { get; set; }
    }
}
