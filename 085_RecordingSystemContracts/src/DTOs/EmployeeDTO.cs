/*
 * Plain employee record with no logic; Closed is nullable, so an employee may have no closing
 * date.
 */
using System;

namespace RecordingSystem.Contracts.DTOs
{
    public class EmployeeDTO
    {
        public int EmployeeId { get; set; }
        public int CompanyId { get; set; }
        public string Name { get; set; }
        public bool AllowEmployeeRecordingsAccess { get; set; }
        public DateTime? Closed { get; set; }
    }
}
