/*
 * Phone-action fields without Id or ScheduleId, for nesting in ScheduleSimpleDTO.PhoneActions
 * where the parent gives the schedule.
 */
using EmployeeStateSystem.Contracts.Enums;

namespace EmployeeStateSystem.Contracts.DTOs
{
    public class SchedulePhoneActionSimpleDTO
    {
        public int Extension { get; set; }
        public StartType StartType { get; set; }
        public PhoneActionType PhoneType { get; set; }
        public string Parameters { get; set; }
    }
}
