/*
 * Accepts null or empty input, and otherwise accepts text only if Json.NET can parse it; on a
 * parse failure it reports the parser's own message as the validation error.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace RunPrograms.ViewValidationRules
{
    public class NewRunProgram_WebRequest_BodyValidator : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value?.ToString(); // If I don"t do this I get NO intellisense for the parameter value. Really Micrososoft!?
            string error = null;
            bool isValid = true;

            // Parsing is skipped for null or empty text, so an empty body counts as valid.
            if (!string.IsNullOrEmpty(text))
            {
                object convertedObject = null;
                try
                {
                    // Only whether this throws matters; the parsed object is never used. A
                    // truncated input such as a lone "{" fails.
                    convertedObject = JsonConvert.DeserializeObject(text);
                }
                catch (Exception ex)
                {
                    isValid = false;
                    error = "Invalid Json Text. Message: " + ex.Message;
                }
            }

            var result = new ValidationResult(isValid, error);
            return result;
        }
    }
}
