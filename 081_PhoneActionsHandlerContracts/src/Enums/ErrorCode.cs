/*
 * Numbers the errors that can be reported for phone automations, companies, employees and
 * extensions. UNKNOWN_ERROR is 0, so a default value reads as unknown.
 */
namespace PhoneActionsHandler.Contracts.Enums
{
    public enum ErrorCode
    {
        UNKNOWN_ERROR = 0,
        PHONEAUTOMATION_NOTFOUND = 1,
        PHONEAUTOMATION_NAME_REQUIRED = 2,
        PHONEAUTOMATION_EXTENSION_ALREADY_ADDED = 3,
        PHONEAUTOMATION_EXTENSION_NOT_FOUND = 4,
        PHONEAUTOMATION_ACTION_ALREADY_ADDED = 5,
        PHONEAUTOMATION_ACTION_COPY_VALUE_NOTEMPTY = 6,
        PHONEAUTOMATION_ACTION_WRONG_VALUE_FORMAT = 7,
        PHONEAUTOMATION_ACTION_NOT_FOUND = 8,
        /// <summary>
        /// The numbering jumps from 8 to 10, leaving 9 unassigned.
        /// </summary>
        COMPANY_NOT_FOUND = 10,
        EMPLOYEE_NOT_FOUND = 11,
        EXTENSION_NOT_FOUND = 12,
    }
}
