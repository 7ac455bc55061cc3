/*
 * Carries one task row with both ids and display names for its company, employee, priority, status
 * and task group, plus email, note and audit fields. TaskUpdateRequestDTO and
 * TaskUpdateResponseDTO both hold it as their Task.
 */
using System;

namespace TaskService.Contracts.DTOs
{
    public class TaskLineDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string DescriptionText { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public int PriorityId { get; set; }
        public string PriorityName { get; set; }
        public int StatusId { get; set; }
        public string StatusName { get; set; }
        public int TaskGroupId { get; set; }
        public string TaskGroupName { get; set; }
        /// <summary>
        /// The reminder has a nullable date and a separate non-nullable enabled flag, so a date can
        /// be present while the flag is false, or the flag can be true with no date.
        /// </summary>
        public DateTime? ReminderDate { get; set; }
        public bool ReminderDateEnabled { get; set; }
        /// <summary>
        /// Nullable bool, so it has three states: true, false, or unset.
        /// </summary>
        public bool? IsNew { get; set; }
        public string EmailFrom { get; set; }
        public string EmailSentTo { get; set; }
        public int? OriginalTaskId { get; set; }
        public string Note { get; set; }
        public int? TFSTaskId { get; set; }
        /// <summary>
        /// Set in Client
        /// </summary>
        public bool HasAttachment { get; set; }
        public bool IsFollowing { get; set; }
        public bool UpdateDescription { get; set; }

        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
