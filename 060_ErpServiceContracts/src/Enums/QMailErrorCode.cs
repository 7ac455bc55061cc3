/*
 * Lists mail error codes, with None as zero, so an unset code means no error.
 */
namespace ErpService.Contracts.Enums
{
    public enum QMailErrorCode
    {
        None = 0,
        Unknown = 1,
        EmailMissing = 2,
        EmailNameMissing = 3,
        /// <summary>
        /// Values continue implicitly from three, so this is four and QmailSenderNotSet is
        /// thirteen; inserting a member shifts every later value.
        /// </summary>
        InvalidEmailAddress,
        ToEmailAddressInvalid,
        ToEmailAddressMissing,
        FromEmailAddressInvalid,
        CcEmailAddressInvalid,
        BccEmailAddressInvalid,
        ReplyToEmailAddressInvalid,
        MultipleFromEmail,
        ErpDocNotFound,
        QmailSenderNotSet
    }
}
