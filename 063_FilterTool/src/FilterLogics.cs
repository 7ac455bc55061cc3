namespace FilterTool
{
    /// <summary>
    /// Filer Logics
    /// </summary>
    public static class FilterLogics
    {
        /// <summary>
        /// Matched case-insensitively against Filter.Logic.
        /// </summary>
        public const string AND = "and";

        public const string OR = "or";
    }
}
