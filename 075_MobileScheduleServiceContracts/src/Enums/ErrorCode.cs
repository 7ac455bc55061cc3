/*
 * Error codes with explicit values 0 to 5; an unset ErrorCode is 0, UNKOWN_ERROR.
 */
namespace MobileScheduleService.Contracts.Enums
{
    public enum ErrorCode
    {
        UNKOWN_ERROR = 0,
        MOBILE_SCHEDULE_NOTFOUND = 1,
        MOBILE_NOTFOUND = 2,
        MOBILE_SCHEDULE_OUTGOING_NOTSET = 3,
        MOBILE_SCHEDULE_OUTGOING_WRONG_FORMAT = 4,
        MOBILE_SCHEDULE_OUTGOING_RESERVERED = 5
    }
}
