/*
 * Logs one migration run for a Period. EndTime is nullable while StartTime is not, and Success
 * defaults to false until it is set.
 */
using System;
using Statistics.Contracts.Enums;

namespace Statistics.Contracts.DTOs
{
    public class MigrationLogDTO
    {
        public int Id { get; set; }
        public DateTime Period { get; set; }
        public DateTime MigrateDate { get; set; }
        public MigrationType Type { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public bool Success { get; set; }
    }
}
