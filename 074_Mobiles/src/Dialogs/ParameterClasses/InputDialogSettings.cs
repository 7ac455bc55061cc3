namespace Mobiles.Dialogs.ParameterClasses
{
    /// <summary>
    /// How an input dialog checks what is typed: an input mask, a validation pattern with its
    /// message, and bounds for integer input. The values are strings, as the input controls take
    /// them.
    /// </summary>
    public class InputDialogSettings
    {
        public string Mask { get; set; }
        public string ErrorMessage { get; set; }
        public string ValidationRegex { get; set; }
        public string DisplayValidationErrors { get; set; }
        public string MinimumValue { get; set; }
        public string MaximumValue { get; set; }

        /// <summary>
        /// The defaults: no mask, no pattern, no message and the full integer range.
        /// </summary>
        public void SetBasicSettings()
        {
            Mask = string.Empty;
            ErrorMessage = string.Empty;
            ValidationRegex = string.Empty;
            DisplayValidationErrors = string.Empty;
            MinimumValue = int.MinValue.ToString();
            MaximumValue = int.MaxValue.ToString();
        }
    }
}
