/*
 * Holds one entry on a task, linked by TaskId. It has a comment and comment text, an optional mail
 * number, SentTo and EmailTo strings, an optional RequestTaskId and nullable audit fields.
 */
using System;

namespace ErpService.Contracts.DTO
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
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? Lastedit { get; set; }
        public string LasteditUser { get; set; }
    }
}
