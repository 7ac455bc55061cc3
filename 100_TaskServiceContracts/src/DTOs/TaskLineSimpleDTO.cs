/*
 * Flat transfer object for one task line with no nested objects. Company, employee, priority,
 * status and task group each travel as an int id beside a name string, so a reader gets display
 * text from the one object.
 */
using System;

namespace TaskService.Contracts.DTOs
{
    /// <summary>
    /// A task as the task list shows it: the ids with their names.
    /// </summary>
    public class TaskLineSimpleDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string Name { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public int PriorityId { get; set; }
        public string PriorityName { get; set; }
        public int StatusId { get; set; }
        public string StatusName { get; set; }
        public int TaskGroupId { get; set; }
        public string TaskGroupName { get; set; }
        /// <summary>
        /// The reminder date and ReminderDateEnabled are independent here, so a date may be set
        /// while the reminder is off.
        /// </summary>
        public DateTime? ReminderDate { get; set; }
        public bool ReminderDateEnabled { get; set; }
        public bool IsNew { get; set; }
        public string Note { get; set; }
        public bool IsAttachment { get; set; }
        public bool IsFollowing { get; set; }
        /// <summary>
        /// Nullable, unlike the other ids, which are plain int and hold 0 when not filled.
        /// </summary>
        public int? TFSTaskId { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
