namespace jalvoTra
{
    /// <summary>
    /// A whitelabel operator's defaults for how new login details are sent to users.
    /// </summary>
    public class WlOperator
    {
        public int ID { get; set; }

        /// <summary>
        /// Send login details by email by default.
        /// </summary>
        public bool IdentityEmail { get; set; }

        /// <summary>
        /// Send login details by SMS by default.
        /// </summary>
        public bool IdentitySms { get; set; }
    }
}
