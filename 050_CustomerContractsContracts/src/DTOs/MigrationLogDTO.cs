/*
 * Logs one migration run for a period; EndTime is nullable, so a run can exist with no finish time
 * recorded.
 */
using System;

namespace CustomerContracts.Contracts.DTOs
{
    public class MigrationLogDTO
    {
        public virtual int Id { get; set; }
        public virtual DateTime Period { get; set; }
        public virtual DateTime MigrateDate { get; set; }
        public virtual DateTime StartTime { get; set; }
        public virtual DateTime? EndTime { get; set; }
        public virtual bool Success { get; set; }
    }
}
