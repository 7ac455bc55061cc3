/*
 * Error codes carried by ErrorDTO. Unknown is 0, and the other codes run from 101 to 116 with no
 * gaps.
 */
namespace IdentityService.DTO.Enums
{
    public enum ErrorCode
    {
        /// <summary>
        /// Zero is the value an ErrorDTO's Code holds when no code is passed, so an uncoded error
        /// reads as Unknown.
        /// </summary>
        Unknown = 0,

        TokenCouldNotBeCreated = 101,
        TokenIDNotValid = 102,
        TokenNotFound = 103,
        TokenCouldNotBeRevoked = 104,
        TokenIDAlreadyExists = 105,
        ExpirationDateInPast = 106,
        TokenExpired = 107,
        FunctionDoesNotExist = 108,
        InsufficientPermission = 109,
        PATDoesNotContainFunction = 110,
        CompanyNotFound = 111,
        EmployeeNotFound = 112,
        TokenNotValid = 113,
        TokenIDMismatch = 114,
        EmployeeCompanyMismatch = 115,
        ExpirationDateOverLimit = 116,

    }
}
