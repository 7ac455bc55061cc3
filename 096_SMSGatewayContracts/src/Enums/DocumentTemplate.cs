/*
 * Template IDs with fixed numeric values; SmsTemplateDTO uses this type to choose one.
 */
namespace SMSGateway.Contracts.Enums
{
    public enum DocumentTemplate
    {
        MOBILE_SERVICE_SMS_VOLTE = 346,
        MOBILE_SERVICE_EMAIL_VOLTE = 347
    }
}
