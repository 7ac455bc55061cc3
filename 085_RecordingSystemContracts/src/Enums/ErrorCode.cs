/*
 * Error codes with explicit values, so each number stays fixed even if members are reordered.
 */
namespace RecordingSystem.Contracts.Enums
{
    public enum ErrorCode
    {
        /// <summary>
        /// Zero is default(ErrorCode), so an unset code reads as UNKNOWN_ERROR.
        /// </summary>
        UNKNOWN_ERROR = 0,
        COMPANY_NOT_FOUND = 1,
        RECORDING_GROUP_NAME_REQUIRED = 2,
        RECORDING_GROUP_NOT_FOUND = 3,
        RECORDING_HOUR_FROMDAY_REQUIRED = 4,
        RECORDING_HOUR_FROMDAY_WRONG_VALUE = 5,
        RECORDING_HOUR_TODAY_REQUIRED = 6,
        RECORDING_HOUR_TODAY_WRONG_VALUE = 7,
        RECORDING_HOUR_NOT_FOUND = 8,
        RECORDING_COMBINATION_NOTFOUND = 9,
        EMPLOYEE_NOT_FOUND = 10,
        RECORDING_NOT_FOUND = 11,
        QUEUE_NOT_FOUND = 12
    }
}
