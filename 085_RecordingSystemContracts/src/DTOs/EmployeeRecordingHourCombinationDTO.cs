/*
 * Links one employee to one recording hour group within a company by their ids, with nullable
 * audit stamps for creation and last edit.
 */
using System;

namespace RecordingSystem.Contracts.DTOs
{
    public class EmployeeRecordingHourCombinationDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeRecordingHourGroupId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
