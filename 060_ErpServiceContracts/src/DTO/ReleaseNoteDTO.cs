/*
 * Holds one release note for a SoftwareID. It has the version as a string, a decimal and an int, a
 * release date, a description, an optional task ID, release and whitelabel flags, and audit
 * fields. Lastedit is a plain DateTime here, so it holds DateTime.MinValue until set.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class ReleaseNoteDTO
    {
        public int Id { get; set; }

        public bool Released { get; set; }

        public int SoftwareID { get; set; }

        public string ProgramVersion { get; set; }

        /// <summary>
        /// The three version fields are set independently, and nothing here keeps them in step.
        /// </summary>
        public decimal ProgramVersionDec { get; set; }

        public DateTime ReleaseDate { get; set; }

        public string Description { get; set; }

        public int? TaskID { get; set; }

        public int ProgramVersionInt { get; set; }

        public bool ShowWhitelabels { get; set; }

        public DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime Lastedit { get; set; }

        public string LasteditUser { get; set; }
    }
}
