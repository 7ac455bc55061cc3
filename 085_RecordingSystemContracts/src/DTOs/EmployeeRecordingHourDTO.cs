/*
 * Describes one time window inside a recording hour group, given by a start and an end day, hour
 * and minute, with six independent recording flags and nullable audit stamps.
 */
using System;

namespace RecordingSystem.Contracts.DTOs
{
    public class EmployeeRecordingHourDTO
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeRecordingHourGroupId { get; set; }
        /// <summary>
        /// The day is a string, unlike the integer hour and minute, and ErrorCode has separate
        /// required and wrong-value codes for both FromDay and ToDay.
        /// </summary>
        public string FromDay { get; set; }
        public int FromHour { get; set; }
        public int FromMinute { get; set; }
        public string ToDay { get; set; }
        public int ToHour { get; set; }
        public int ToMinute { get; set; }
        public bool RecSipIn { get; set; }
        public bool RecSipInQ { get; set; }
        public bool RecSipOut { get; set; }
        public bool RecMobileIn { get; set; }
        public bool RecMobileInQ { get; set; }
        public bool RecMobileOut { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
