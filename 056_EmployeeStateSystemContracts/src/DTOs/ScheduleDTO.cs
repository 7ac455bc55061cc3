/*
 * Describes a schedule for one employee: the start state and description from Started, and what to
 * do at its end.
 */
using EmployeeStateSystem.Contracts.Enums;
using System;

namespace EmployeeStateSystem.Contracts.DTOs
{
    public class ScheduleDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime Started { get; set; }
        public DateTime? Ended { get; set; }
        public int StartStateId { get; set; }
        public string StartDescription { get; set; }
        /// <summary>
        /// An unset EndStrategy reads as NOTHING, because NOTHING is the enum's zero value.
        /// </summary>
        public EndStrategy EndStrategy { get; set; }
        public int? EndStateId { get; set; }
        public string EndDescription { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
