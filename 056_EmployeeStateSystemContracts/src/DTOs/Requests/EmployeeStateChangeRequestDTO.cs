/*
 * Carries the employee, the target state id and a description for a state change.
 */
using EmployeeStateSystem.Contracts.Enums;

namespace EmployeeStateSystem.Contracts.DTOs.Requests
{
    public class EmployeeStateChangeRequestDTO
    {
        public int EmployeeId { get; set; }
        public int StateId { get; set; }
        public string Description { get; set; }
    }
}
