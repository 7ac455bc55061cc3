/*
 * Plain recording record with two optional employees, A and B, each held as an id and name pair.
 */
using System;

namespace RecordingSystem.Contracts.DTOs
{
    public class RecordingDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public bool IsIncoming { get; set; }
        public DateTime StartTime { get; set; }
        public string FromNumber { get; set; }
        public string ToNumber { get; set; }
        /// <summary>
        /// Nullable, so a recording may carry no length at all, which is distinct from zero.
        /// </summary>
        public int? LengthSeconds { get; set; }
        public int? EmployeeIdA { get; set; }
        public string EmployeeAName { get; set; }
        public int? EmployeeIdB { get; set; }
        public string EmployeeBName { get; set; }
        public DateTime? Created { get; set; }
    }
}
