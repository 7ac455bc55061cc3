/*
 * Bundles one task line with its item list, which stays null unless set.
 */
using System.Collections.Generic;

namespace TaskService.Contracts.DTOs
{
    public class TaskUpdateRequestDTO
    {
        public TaskLineDTO Task { get; set; }
        public List<TaskItemDTO> Comments { get; set; }
    }
}
