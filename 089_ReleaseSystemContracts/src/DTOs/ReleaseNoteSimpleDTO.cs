/*
 * Reduced release note view holding only id, version and release time.
 */
using System;

namespace ReleaseSystem.Contracts.DTOs
{
    public class ReleaseNoteSimpleDTO
    {
        public int Id { get; set; }

        public string Version { get; set; }

        public DateTime? Released { get; set; }
    }
}
