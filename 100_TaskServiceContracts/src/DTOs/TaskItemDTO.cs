/*
 * Carries one entry on a task, tied to it by TaskId. It has comment text, optional mail and
 * request references, and audit fields. It can nest extra email details.
 */
using System;

namespace TaskService.Contracts.DTOs
{
    public class TaskItemDTO 
    {
        public int Id { get; set; }
        public int TaskId { get; set; }
        public string Comment { get; set; }
        public string CommentText { get; set; }
        public int? MailNo { get; set; }
        public string SentTo { get; set; }
        public string EmailTo { get; set; }
        public int? RequestTaskId { get; set; }
        public int? RequestTaskStatusId { get; set; }

        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }

        /// <summary>
        /// Reference type with no initializer, so it is null unless set; virtual lets derived
        /// classes override it.
        /// </summary>
        public virtual TaskItemEmailInformationDTO TaskEmailInformation { get; set; }
    }
}
