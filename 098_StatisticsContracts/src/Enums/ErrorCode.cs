/*
 * UNKOWN is 0, so an unset ErrorCode defaults to it.
 */
namespace Statistics.Contracts.Enums
{
    public enum ErrorCode
    {
        UNKOWN = 0,
        QUEUEREPORT_QUEUE_NOT_FOUND = 1,
        MOBILE_NOT_FOUND = 2,
        FROM_DATE_CANNOT_BE_BIGGER = 3,
    }
}
