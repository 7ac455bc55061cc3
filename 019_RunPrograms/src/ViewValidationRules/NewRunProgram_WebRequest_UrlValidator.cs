/*
 * Requires a non-empty value that Uri.IsWellFormedUriString accepts as an absolute URI, with
 * separate messages for the empty case and the malformed case.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace RunPrograms.ViewValidationRules
{
    public class NewRunProgram_WebRequest_UrlValidator : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value?.ToString(); // If I don"t do this I get NO intellisense for the parameter value. Really Micrososoft!?

            // Starts out invalid, so the empty branch only needs to set a message.
            bool isValid = false;
            string error = null;
            if (string.IsNullOrEmpty(text))
            {
                error = "A value for URL field is required";
            }
            else
            {
                isValid = Uri.IsWellFormedUriString(text, UriKind.Absolute);
                if (!isValid)
                {
                    error = "Invalid value for URL field";
                }
            }

            var result = new ValidationResult(isValid, error);
            return result;
        }

    }
}
