/*
 * Event kinds; CloseEmployee is an alias with the same value as CLOSE_EMPLOYEE, which is 0.
 */
namespace IdentityService.DTO.Enums
{
    public enum EventType
    {
        CLOSE_EMPLOYEE,
        CloseEmployee = CLOSE_EMPLOYEE,
    }
}
