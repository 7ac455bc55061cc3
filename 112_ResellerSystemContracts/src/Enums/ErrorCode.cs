/*
 * Numbers the failures the reseller system can report, grouped into reseller mobiles, companies,
 * reseller types and call event handlers.
 */
namespace ResellerSystem.Contracts.Enums
{
    public enum ErrorCode
    {
        /// <summary>
        /// Zero is UNKNOWN, so a default-initialised ErrorCode reports no specific failure.
        /// </summary>
        UNKNOWN = 0,

        RESELLER_MOBILE_NOT_FOUND = 1,
        RESELLER_MOBILE_ALREADY_EXISTS = 2,
        RESELLER_MOBILE_MSISDN_EXISTS = 3,
        RESELLER_MOBILE_ICC_EXISTS = 4,
        RESELLER_MOBILE_MSISDN_NOT_EMPTY = 5,
        RESELLER_MOBILE_ICC_NOT_EMPTY = 6,
        RESELLER_MOBILE_EMPLOYEE_NOT_FOUND = 7,
        RESELLER_MOBILE_MSISDN_WRONG_LENGTH = 8,
        RESELLER_MOBILE_MSISDN_ONLY_NUMBERS = 9,
        RESELLER_MOBILE_ICC_ONLY_NUMBERS = 10,

        COMPANY_NOT_FOUND = 11,

        RESELLER_TYPE_NOT_SUPPORTED = 12,

        CALL_EVENT_HANDLER_NOT_SUPPORTED = 13
    }
}
