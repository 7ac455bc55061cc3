/*
 * Recurrence fields without Id or ScheduleId, nested in ScheduleSimpleDTO.Recurrences.
 */
using EmployeeStateSystem.Contracts.Enums;
using System;

namespace EmployeeStateSystem.Contracts.DTOs
{
    public class ScheduleRecurrenceSimpleDTO
    {
        public DayOfWeek WeekDay { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }
    }
}
