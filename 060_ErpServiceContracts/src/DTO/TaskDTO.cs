/*
 * Holds one task: company, name, description, employee ID, priority and status enums, task group,
 * a reminder flag, a nullable IsNew, a note, audit fields and its items. Items is not created
 * here, so it stays null until assigned. Each TaskItemDTO carries its own TaskId.
 */
using ErpService.Contracts.Enums;
using System;
using System.Collections.Generic;

namespace ErpService.Contracts.DTO
{
    public class TaskDTO
    {
        public int ID { get; set; }
        public int? WLOperatorID { get; set; }
        public int Company { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int EmployeeID { get; set; }
        public TaskPriority Priority { get; set; }
        public TaskStatus Status { get; set; }
        public int TaskGroupID { get; set; }
        public bool ReminderDateEnabled { get; set; }
        public bool? IsNew { get; set; }
        public string Note { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? Lastedit { get; set; }
        public string LasteditUser { get; set; }

        public List<TaskItemDTO> Items { get; set; }
    }
}
