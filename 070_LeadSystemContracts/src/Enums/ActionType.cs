namespace LeadSystem.Contracts.Enums
{
    /// <summary>
    /// action type
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// Zero is UNKNOWN, so an unset value reads as unknown.
        /// </summary>
        UNKNOWN,
        CREATED,
        UPDATED,
        DELETED
    }
}
