/*
 * Holds email details for a task item, with an optional parent item id.
 */
namespace TaskService.Contracts.DTOs
{
    public class TaskItemEmailInformationDTO
    {
        public int TaskItemId { get; set; }
        public string EmailFrom { get; set; }
        public int? ParentTaskItemId { get; set; }
    }
}
