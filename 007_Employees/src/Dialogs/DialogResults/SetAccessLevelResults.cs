/*
 * Payload of the set-access-level dialog result, holding one access level DTO.
 */
namespace Employees.Dialogs.DialogResults
{
    public class SetAccessLevelResults
    {
        public EmployeeService.Contracts.DTOs.AccessLevelDTO AccessLevel { get; set; }
    }
}
