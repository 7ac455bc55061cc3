/*
 * Carries a file attached to a task, tied to it by TaskId. The content and SecurityKey travel
 * inline as raw byte arrays, alongside a description and nullable audit fields.
 */
using System;

namespace TaskService.Contracts.DTOs
{
    public class TaskAttachmentDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string FileName { get; set; }
        public byte[] FileBytes { get; set; }
        public byte[] SecurityKey { get; set; }
        public int TaskId { get; set; }
        public string Description { get; set; }

        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
