/*
 * Numeric error codes from 1 to 19: general failures first, then SMS input and quota checks, then
 * quota record errors. Values are explicit, so reordering members leaves the numbers unchanged.
 */
namespace SMSGateway.Contracts.Enums
{
    public enum ErrorCode
    {
        INVALID_FORMAT = 1,
        ACCESS_DENIED = 2,
        VALIDATION_ERROR = 3,
        UNKNOWN_ERROR = 4,
        NOT_FOUND = 5,

        SMS_SENDER_EMPTY = 6,
        SMS_SENDER_TOO_LONG = 7,
        SMS_SENDER_INVALID_CHARACTER = 8,
        SMS_MESSAGE_EMPTY = 9,
        SMS_MESSAGE_TOO_LONG = 10,
        SMS_MESSAGE_CONTAINS_URL = 11,
        SMS_RECEIVER_EMPTY = 12,
        SMS_INVALID_SCHEDULED_TIME = 13,
        SMS_OVER_QUOTA = 14,

        /// <summary>
        /// Quota record errors for company and whitelabel quotas, plus the zero-quota case.
        /// </summary>
        COMPANY_QUOTA_NOT_FOUND = 15,
        COMPANY_QUOTA_ALREADY_EXISTS = 16,
        WHITELABEL_QUOTA_NOT_FOUND = 17,
        WHITELABEL_QUOTA_ALREADY_EXISTS = 18,
        QUOTA_MUST_BE_OVER_ZERO = 19
    }
}
