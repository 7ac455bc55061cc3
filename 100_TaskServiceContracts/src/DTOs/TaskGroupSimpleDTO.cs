/*
 * Reduced task group holding only Id and Name, without order or audit data.
 */
namespace TaskService.Contracts.DTOs
{
    public class TaskGroupSimpleDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
