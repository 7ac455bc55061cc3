/*
 * One weekly window of a schedule: a weekday with start and end times of day.
 */
using System;

namespace EmployeeStateSystem.Contracts.DTOs
{
    public class ScheduleRecurrenceDTO
    {
        public int Id { get; set; }
        public int ScheduleId { get; set; }
        public DayOfWeek WeekDay { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }
    }
}
