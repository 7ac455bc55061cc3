/*
 * Numeric error codes: access denied is the only negative value, and unknown error is zero.
 */
namespace BlockedNumbers.Contracts.Enums
{
    public enum ErrorCode
    {
        ACCESS_DENIED = -1,
        UNKNOWN_ERROR = 0,
        INVOICE_NOTFOUND = 1,
        NO_RECIEVER_EMAILS_SPECIFIED = 2,
        COMPANY_NOT_IN_WL = 3,
        COMPANY_NOT_FOUND_ECONOMIC = 4,
        ECONOMIC_ERROR = 5,
        /// <summary>
        /// 9999 lies far outside the sequential run of codes 1 to 5.
        /// </summary>
        EXTERNAL_API_ERROR = 9999
    }
}
