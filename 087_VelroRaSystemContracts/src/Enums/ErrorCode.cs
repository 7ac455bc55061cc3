namespace VelroRaSystem.Contracts.Enums
{
    /// <summary>
    /// The numeric values form the wire contract, so renumbering a member changes what clients
    /// receive. Codes 1 to 38 are grouped by area, and codes 1000 and above form a separate
    /// VELRORA range.
    /// </summary>
    public enum ErrorCode
    {
        UNKNOWN = 0,

        //Whitelabel Reseller
        WHITELABEL_RESELLER_NOT_FOUND = 1,
        WHITELABEL_RESELLER_ID_REQUIRED = 2,
        WHITELABEL_RESELLER_NAME_REQUIRED = 3,
        WHITELABEL_RESELLER_MAIL_REQUIRED = 4,
        WHITELABEL_RESELLER_CLIENTID_REQUIRED = 5,
        WHITELABEL_RESELLER_ALREADY_EXISTS = 6,

        //Customer
        CUSTOMER_NOT_FOUND = 7,
        CUSTOMER_ALREADY_EXISTS = 8,
        COMPANY_NOT_FOUND = 9,
        CUSTOMER_ALREADY_CLOSED = 10,

        //User
        USER_NOT_FOUND = 11,
        USER_ALREADY_CLOSED = 12,
        USER_PASSWORD_WRONG_FORMAT = 13,
        USER_ALREADY_EXISTS = 14,
        EMPLOYEE_NOT_FOUND = 15,
        CUSTOMER_CLOSED = 16,
        USER_PASSWORD_NOT_SET = 17,

        //License
        LICENSE_NOT_FOUND = 18,
        LICENSE_ALREADY_EXISTS = 19,
        LICENSE_STILL_ACTIVE = 20,
        LICENSE_INVOICE_COMPANY_NOT_FOUND = 21,
        LICENSE_CANCELLATION_REASON_NOSET = 22,
        /// <summary>
        /// This member shares its value with the line above, so a received 22 cannot tell the two
        /// apart, and converting 22 back to text yields only one of the names.
        /// </summary>
        LICENSE_CANCELLATION_CATEGORY_NOSET = 22,

        WEBHOOK_CALL_NOT_FOUND = 23,
        LICENSE_NOT_TRIAL = 24,
        LICENSE_CLOSED = 25,

        PHONE_CONNECTOR_NOT_FOUND = 26,
        PHONE_CONNECTOR_NAME_REQUIRED = 27,
        PHONE_CONNECTOR_CLIENTID_REQUIRED = 28,
        PHONE_CONNECTOR_CLIENTSECRET_REQUIRED = 29,
        PHONE_CONNECTOR_CLIENTID_EXISTS = 30,
        PHONE_CONNECTOR_PLATFORMKEY_REQUIRED = 31,

        CALL_CONTROL_COMMAND_NOT_SUPPORTED = 32,
        CALL_CONTROL_USER_NOT_FOUND = 33,
        CALL_CONTROL_COMMAND_ERROR = 34,
        CALL_CONTROL_EXTENSION_NOT_FOUND = 35,
        CALL_CONTROL_REQUEST_NOT_VALID = 36,
        CALL_CONTROL_REQUEST_PAYLOAD_NOT_VALID = 37,
        CALL_CONTROL_COMPANY_NOT_FOUND = 38,

        /// <summary>
        /// Keep the VELRORA codes at 1000 and above so they stay separate from the area codes
        /// below 1000.
        /// </summary>
        VELRORA_UNKNOWN = 1000,
        VELRORA_NO_INTEGRATION = 1001,
        VELRORA_RESELLER_NOT_FOUND = 1002,
        VELRORA_CUSTOMER_NOT_FOUND = 1003,
        VELRORA_USER_NOT_FOUND = 1004,
        VELRORA_TRIALS_NOT_FOUND = 1005,
    }
}
