/*
 * Reduced priority holding only Id and Name, without order or audit data.
 */
namespace TaskService.Contracts.DTOs
{
    public class TaskPrioritySimpleDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
