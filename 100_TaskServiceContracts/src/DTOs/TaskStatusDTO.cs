/*
 * Carries a full status record: id, name, an OrderBy value and nullable audit fields.
 * TaskStatusSimpleDTO keeps only Id and Name.
 */
using System;

namespace TaskService.Contracts.DTOs
{
    public class TaskStatusDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int OrderBy { get; set; }

        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
