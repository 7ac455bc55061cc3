/*
 * Carries the data gathered for opening a task: its ids, the available statuses, the task line and
 * a new description.
 */
using System.Collections.Generic;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Models
{
    public class OpenTaskSupportData
    {
        public int TaskId { get; set; }
        public int OriginalTaskId { get; set; } = -1;
        public List<TaskStatusSimpleDTO> TaskStatuses { get; set; }
        public TaskSystem.Presentation.TaskLine Task { get; set; }
        public string NewDescription { get; set; }
    }
}
