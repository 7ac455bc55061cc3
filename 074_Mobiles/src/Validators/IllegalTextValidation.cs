/*
 * A WPF validation rule that rejects a value whose string form matches an entry in a given list of
 * forbidden texts, and reports the configured message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;

namespace Mobiles.Validators
{
    public class IllegalTextValidation : ValidationRule
    {
        private List<String> _illegalValues = new List<string>();
        public IllegalTextValidation(List<String> illegalValues, String errorMessage)
        {
            // Null arguments become an empty list and an empty message, so Validate needs no null
            // checks.
            this._illegalValues = illegalValues != null ? illegalValues : new List<string>();
            this.ErrorMessage = errorMessage != null ? errorMessage : "";
        }

        public String ErrorMessage { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A null value passes. Matching uses List.Contains, which is exact and case-sensitive:
            // "abc" is rejected only if "abc" itself is listed, not "ABC".
            if (value == null) { return new ValidationResult(true, null); }
            if (this._illegalValues.Contains(value.ToString())) {
                return new ValidationResult(false, this.ErrorMessage);
            }
            return new ValidationResult(true, null);
        }
    }
}
