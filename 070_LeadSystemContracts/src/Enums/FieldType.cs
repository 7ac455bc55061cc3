namespace LeadSystem.Contracts.Enums
{
    /// <summary>
    /// field type
    /// </summary>
    public enum FieldType
    {
        /// <summary>
        /// Selects the list in LeadDTO that a field value goes in; UNKNOWN is the default zero.
        /// </summary>
        UNKNOWN,
        MASTER_DATA,
        RESULT_DATA
    }
}
