/*
 * One timed entry of a schedule, marked BEGIN_ACTION or END_ACTION through StartType, with a
 * Trigged flag.
 */
using System;
using EmployeeStateSystem.Contracts.Enums;

namespace EmployeeStateSystem.Contracts.DTOs
{
    public class ScheduleTriggerDTO
    {
        public int Id { get; set; }
        public int ScheduleId { get; set; }
        public DateTime StartTime { get; set; }
        public StartType StartType { get; set; }
        public bool Trigged { get; set; }
    }
}
