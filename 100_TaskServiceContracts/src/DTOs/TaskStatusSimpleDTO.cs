/*
 * Reduced status holding only Id and Name, without order or audit data.
 */
namespace TaskService.Contracts.DTOs
{
    public class TaskStatusSimpleDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
