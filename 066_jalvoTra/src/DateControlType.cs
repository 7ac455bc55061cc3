namespace jalvoTra
{
    /// <summary>
    /// Type of control to be used
    /// </summary>
    public enum DateControlType
    {
        /// <summary>
        /// Shows month pickercontrol
        /// </summary>
        MonthPicker = 1,
        /// <summary>
        /// Shows timepicker control
        /// </summary>
        TimePicker = 2,
    }
}
