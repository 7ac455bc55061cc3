/*
 * Pairs an updated task line with its list of comment items.
 */
using System.Collections.Generic;
using TaskSystem.Presentation;


namespace TaskSystem.Models
{
    public class TaskUpdateResponse
    {
        public TaskSystem.Presentation.TaskLine Task { get; set; }
        public List<TaskSystem.Presentation.TaskItem> Comments { get; set; }
    }
}
