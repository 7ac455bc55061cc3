/*
 * Has the same shape as the request: one task line plus its items.
 */
using System.Collections.Generic;

namespace TaskService.Contracts.DTOs
{
    public class TaskUpdateResponseDTO
    {
        public TaskLineDTO Task { get; set; }
        public List<TaskItemDTO> Comments { get; set; }
    }
}
