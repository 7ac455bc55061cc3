namespace IdentityService.DTO
{
    /// <summary>
    /// Template numbers for user email and SMS; the values are stored and sent as these numbers, so
    /// renumbering a member breaks templates chosen elsewhere, and the numbering does not follow
    /// declaration order.
    /// </summary>
    public enum DocumentTemplate
    {
        /// <summary>
        /// Email Template for user reset tokens
        /// </summary>
        ResetUserTokenEmailTemplateID = 333,
        /// <summary>
        /// Sms Template for user reset tokens
        /// </summary>
        ResetUserTokenSMSTemplateID = 335,
        /// <summary>
        /// Email Template to confirm a login reset
        /// </summary>
        LoginResetConfirmEmailTemplateID = 334,
        /// <summary>
        /// SMS Template to confirm a login reset
        /// </summary>
        LoginResetConfirmSMSTemplateID = 336,
        /// <summary>
        /// Email Template for bulk reset tokens
        /// </summary>
        BulkResetUserTokenEmailTemplateID = 337,
        /// <summary>
        /// Sms Template for bulk reset tokens
        /// </summary>
        BulkResetUserTokenSMSTemplateID = 338,

        /// <summary>
        /// Email Template for the initial email that new employees receive
        /// </summary>
        NewUserTokenEmailTemplateID = 343,

        /// <summary>
        /// SMS Template for the initial email that new employees receive
        /// </summary>
        NewUserTokenSMSTemplateID = 345,

        // The employee password reset dialog's templates; each value is the number its name gives.
        promt150 = 150,
        promt160 = 160,
        promt170 = 170,
        promt172 = 172,
        promt173 = 173,
        promt180 = 180,

        /// <summary>
        /// The caller's names for the user reset token templates.
        /// </summary>
        RequestPasswordReset = ResetUserTokenEmailTemplateID,
        RequestPasswordResetSMS = ResetUserTokenSMSTemplateID
    }
}
