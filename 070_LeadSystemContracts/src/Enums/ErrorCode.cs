/*
 * Error codes numbered implicitly from 0 in declaration order, with UNKNOWN as 0 and the default.
 * Inserting or reordering members renumbers every later one, so any code stored or sent as a
 * number would change meaning; new members belong at the end.
 */
namespace LeadSystem.Contracts.Enums
{
    /// <summary>
    /// error code enum
    /// </summary>
    public enum ErrorCode
    {
        UNKNOWN,
        LEAD_NOT_FOUND,
        LEAD_FIELD_NOT_FOUND,
        FILTER_INVALID_FIELD,
        FILTER_INVALID_OPERATOR,
        APPOINTMENT_STATUS_NOT_FOUND,
        APPOINTMENT_STATUS_NAME_REQUIRED,
        CONSULTANT_EMAIL_REQUIRED,
        CONSULTANT_EMAIL_EXISTS,
        CONSULTANT_EMPLOYEE_EXISTS,
        CONSULTANT_EMPLOYEE_REQUIRED,
        CONSULTANT_NOT_FOUND,
        APPOINTMENT_NOT_FOUND,
        APPOINTMENT_HAS_RESCHEDULE,
        APPOINTMENT_START_TIME_PAST,
        APPOINTMNET_END_TIME_LESS_THAN_START,
        APPOINTMENT_CANCELLATION_NOT_FOUND,
        APPOINTMENT_ALREADY_CANCELED,
        WHITELABEL_TENANT_NOT_FOUND,
        WHITELABEL_TENANT_REQUIRED,
        WHITELABEL_TENANT_ALREADY_EXISTS,
    }
}
