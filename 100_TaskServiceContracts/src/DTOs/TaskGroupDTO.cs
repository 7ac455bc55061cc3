/*
 * Carries a full task group record: id, WLOperatorId, name, an OrderBy value and nullable audit
 * fields. TaskGroupSimpleDTO keeps only Id and Name.
 */
using System;

namespace TaskService.Contracts.DTOs
{
    public class TaskGroupDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string Name { get; set; }
        public int OrderBy { get; set; }

        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
