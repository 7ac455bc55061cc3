using System;

namespace Communicator.Services.DTO.RunProgramDTOs
{
    /// <summary>
    /// Applies a run-program rule to an employee; a set Tombstone marks the link deleted.
    /// </summary>
    public class RunProgramEmployeeDTO
    {
        public int RunProgramID { get; set; }

        public int EmployeeID { get; set; }

        public DateTime? Tombstone { get; set; }
    }
}
