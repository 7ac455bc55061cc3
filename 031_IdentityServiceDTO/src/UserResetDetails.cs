namespace IdentityService.DTO
{
    /// <summary>
    /// Reset options for one employee; email and SMS are chosen independently, each with its own
    /// template, and ReopenUser also unlocks the user.
    /// </summary>
    public class UserResetDetails
    {
        /// <summary>
        /// The employee id
        /// </summary>
        public int EmployeeID { get; set; }

        /// <summary>
        /// If true the user will get an Email with the login token
        /// </summary>
        public bool ByEmail { get; set; }

        /// <summary>
        /// A specific template number used for email communication
        /// </summary>
        public DocumentTemplate EmailDocumentTemplate { get; set; }

        /// <summary>
        /// If true the user will get an sms with the login token
        /// </summary>
        public bool BySMS { get; set; }

        /// <summary>
        /// A specific template number used for sms communication
        /// </summary>
        public DocumentTemplate SmSDocumentTemplate { get; set; }

        /// <summary>
        /// A boolean, indicating whether or not to automatically unlock and reopen the user.
        /// </summary>
        public bool ReopenUser { get; set; }
    }
}
