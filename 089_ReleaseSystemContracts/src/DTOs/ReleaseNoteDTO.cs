/*
 * Holds a release note's full data: owning software id, version, draft flag, description, release
 * time and creation and last-edit stamps.
 */
using System;

namespace ReleaseSystem.Contracts.DTOs
{
    public class ReleaseNoteDTO
    {
        public int Id { get; set; }

        public int SoftwareId { get; set; }

        public string Version { get; set; }

        public bool IsDraft { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Nullable, unlike Created and LastEdit, so a note can have no release time.
        /// </summary>
        public DateTime? Released { get; set; }

        public DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime LastEdit { get; set; }

        public string LastEditUser { get; set; }
    }
}
