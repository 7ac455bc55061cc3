namespace JavaScriptValidation.Domain
{
    /// <summary>
    /// The outcome of one validation rule. A failed rule carries the rule's error message, the
    /// column it checked, the ID of the row (when checking a whole table) and whether it is only a
    /// warning the user may confirm.
    /// </summary>
    public class JScriptFunctionResult
    {
        /// <summary>
        /// A passed check. A new instance each time, since callers change results in place.
        /// </summary>
        public static JScriptFunctionResult Empty
        {
            get { return new JScriptFunctionResult { IsValidated = true, ErrorMessage = string.Empty }; }
        }

        public bool IsValidated { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// True for a rule that asks the user to confirm the value rather than refusing it.
        /// </summary>
        public bool IsConfirm { get; set; }

        public string ColumnName { get; set; }

        /// <summary>
        /// Value of the "ID" column of the checked row; 0 when the row has none.
        /// </summary>
        public int RowId { get; set; }
    }
}
