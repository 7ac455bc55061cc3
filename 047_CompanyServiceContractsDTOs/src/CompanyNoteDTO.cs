/*
 * Holds free-text notes for a company: a popup comment, a general comment and follow-up notes,
 * with audit fields, linked through CompanyId.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyNoteDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string PopupComment { get; set; }
        public string Comment { get; set; }
        public string FollowupNotes { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
