namespace Events
{
    /// <summary>
    /// A ribbon combo box of program ProgramId changed; Value is the selected value as text, empty
    /// when the selection was cleared.
    /// </summary>
    public class OnRibbonComboValueChangedEvent
    {
        public OnRibbonComboValueChangedEvent(int programId, string columnName, string value)
        {
            ProgramId = programId;
            ColumnName = columnName;
            Value = value;
        }

        public int ProgramId { get; }

        public string ColumnName { get; }

        public string Value { get; }

        /// <summary>Value as an id, or null when it is empty or not a whole number.</summary>
        public int? GetIntNullableValue()
        {
            return int.TryParse(Value, out int result) ? result : (int?)null;
        }
    }
}
