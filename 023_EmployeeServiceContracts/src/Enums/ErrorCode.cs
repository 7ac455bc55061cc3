/*
 * Numeric error codes for the employee service, backed by int. Their numbers do not follow
 * declaration order: 23 and 24 sit in the employee block after 18, while 19 to 22 belong to the
 * state block.
 */
namespace EmployeeService.Contracts.Enums
{
    public enum ErrorCode : int
    {
        /// <summary>
        /// FORBIDDEN is the only negative code, and UNKOWN_ERROR takes 0, which is also the default
        /// value of an unassigned ErrorCode.
        /// </summary>
        FORBIDDEN = -1,
        UNKOWN_ERROR = 0,

        //Employee
        EMPLOYEE_NOT_FOUND = 1,
        EMPLOYEE_NAME_REQUIRED = 2,
        EMPLOYEE_LOGIN_REQUIRED = 3,
        EMPLOYEE_EMAIL_REQUIRED = 4,
        EMPLOYEE_EMAIL_NOT_VALID = 5,
        EMPLOYEE_COMPANY_LOCATION_NOTFOUND = 6,
        EMPLOYEE_COMPANY_LOCATION_NOTSET = 7,
        EMPLOYEE_COMPANY_FOLLOWER_ALREADY_EXISTS = 8,
        EMPLOYEE_TASK_GROUP_FOLLOWER_ALREADT_EXISTS = 9,
        EMPLOYEE_TASK_EMPLOYEE_FOLLOWER_ALREADT_EXISTS = 10,
        EMPLOYEE_GOOGLE_TOKEN_NOTFOUND = 11,
        EMPLOYEE_GOOGLE_TOKEN_REFRESH_NOTSET = 12,
        EMPLOYEE_GOOGLE_TOKEN_EMAIL_NOTSET = 13,
        EMPLOYEE_GOOGLE_TOKEN_EMAIL_NOTVALID = 14,
        EMPLOYEE_COMMISSION_GROUP_NOTFOUND = 15,
        EMPLOYEE_ALREADY_CLOSED = 16,
        EMPLOYEE_PICTURE_WRONG_FORMAT = 17,
        EMPLOYEE_ALREADY_ACTIVE = 18,
        /// <summary>
        /// Values 19 to 22 are already used by the state codes below, so any new code must avoid
        /// every number already taken.
        /// </summary>
        EMPLOYEE_NOT_IN_COMPANY = 23,
        EMPLOYEE_LOGIN_ALREADY_EXISTS = 24,

        STATE_NOT_FOUND = 19,
        STATE_DEFAULT_IS_SET = 20,
        STATE_NAME_NOTSET = 21,
        STATE_DEFAULTCOLOR_NOTSET = 22,
    }
}
