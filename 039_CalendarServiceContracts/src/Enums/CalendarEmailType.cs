namespace CalendarService.Contracts.Enums
{
    /// <summary>
    /// Says which source table CalendarEmailDTO.TypeId refers to. Values start at 1, so a zero Type
    /// matches no member.
    /// </summary>
    public enum CalendarEmailType
    {
        /// <summary>
        /// Email type employee.
        /// </summary>
        EMPLOYEE = 1,
        /// <summary>
        /// Email type Google token.
        /// </summary>
        GOOGLETOKEN = 2,
        /// <summary>
        /// Email type mobile email address.
        /// </summary>
        MOBILEEMAILADDRESS = 3,
        /// <summary>
        /// Email type mobile user email.
        /// </summary>
        MOBILEUSEREMAIL = 4,
        /// <summary>
        /// Email type other mobile phone number
        /// </summary>
        MOBILENUMBEROTHER = 5,
        /// <summary>
        /// Email type used by SIP extensions.
        /// </summary>
        SIPEXTENSION = 6,
    }
}
