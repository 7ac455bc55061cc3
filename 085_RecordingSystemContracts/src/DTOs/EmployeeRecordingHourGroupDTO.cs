/*
 * Names a recording hour group within a company; hour and combination records point to it through
 * EmployeeRecordingHourGroupId.
 */
using System;

namespace RecordingSystem.Contracts.DTOs
{
    public class EmployeeRecordingHourGroupDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string Name { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
