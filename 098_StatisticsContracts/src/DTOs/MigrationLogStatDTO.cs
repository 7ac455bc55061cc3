/*
 * Summarises migration runs as counts and an average time, alongside the MigrationLogDTO rows.
 * Migrations is null until a list is assigned.
 */
using System.Collections.Generic;

namespace Statistics.Contracts.DTOs
{
    public class MigrationLogStatDTO
    {
        public int Amount { get; set; }
        public double AverageTime { get; set; }
        public int Failed { get; set; }
        public int Succeeded { get; set; }
        public List<MigrationLogDTO> Migrations { get; set; }
    }
}
