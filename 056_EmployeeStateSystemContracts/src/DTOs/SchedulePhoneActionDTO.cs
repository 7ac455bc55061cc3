/*
 * Links one phone action to a schedule by ScheduleId and to an extension, fired at BEGIN_ACTION or
 * END_ACTION with free-form Parameters.
 */
using EmployeeStateSystem.Contracts.Enums;

namespace EmployeeStateSystem.Contracts.DTOs
{
    public class SchedulePhoneActionDTO
    {
        public int Id { get; set; }
        public int ScheduleId { get; set; }
        public int Extension { get; set; }
        public StartType StartType { get; set; }
        public PhoneActionType PhoneType { get; set; }
        public string Parameters { get; set; }
    }
}
