/*
 * Numeric error codes; no member holds 2, so casting 2 gives an unnamed value.
 */
namespace CallControllerService.Contracts.Enums
{
    public enum ErrorCode
    {
        UNKNOWN_ERROR = 0,
        EXTENSION_WRONG_FORMAT = 1,
        EXTENSION_BUSY = 3,
        COMPANY_SERVER_NOT_FOUND = 4,
        SERVER_NOT_FOUND = 5
    }
}
