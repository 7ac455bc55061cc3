using System;

namespace Communicator.Services.DTO.RunProgramDTOs
{
    /// <summary>
    /// Applies a run-program rule to a company location; a set Tombstone marks the link deleted.
    /// </summary>
    public class RunProgramLocationDTO
    {
        public int RunProgramID { get; set; }

        public int LocationID { get; set; }

        public DateTime? Tombstone { get; set; }
    }
}
