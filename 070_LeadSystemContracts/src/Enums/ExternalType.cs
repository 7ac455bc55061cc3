namespace LeadSystem.Contracts.Enums
{
    /// <summary>
    /// external type
    /// </summary>
    public enum ExternalType
    {
        /// <summary>
        /// Zero is UNKNOWN, so a default value matches no source.
        /// </summary>
        UNKNOWN,
        FOCUS_TM
    }
}
