/*
 * Lists error codes, with UNKNOWN at zero so a default ErrorCode value maps to it.
 */
namespace DDIService.Contracts.Enums
{
    public enum ErrorCode
    {
        UNKNOWN = 0,
        DDI_NOT_FOUND = 1,
        DDI_ALREADY_EXISTS = 2
    }
}
