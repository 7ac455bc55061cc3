/*
 * Each error code has an explicit value, so 8 and 9 stay unassigned and EXTENSION_NOT_ON_EMPLOYEE
 * stays 10 whatever the member order.
 */
namespace EmployeeStateSystem.Contracts.Enums
{
    public enum ErrorCode
    {
        UNKOWN_ERROR                    = 0,
        STATE_NOT_FOUND                 = 1,
        STATE_DEFAULT_IS_SET            = 2,
        STATE_NAME_NOTSET               = 3,
        STATE_DEFAULTCOLOR_NOTSET       = 4,
        EMPLOYEE_NOT_IN_COMPANY         = 5,
        SCHEDULE_NOT_FOUND              = 6,
        SCHEDULE_DUPLICATE_WEEKDAYS     = 7,
        EXTENSION_NOT_ON_EMPLOYEE       = 10
    }
}
