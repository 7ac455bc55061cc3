/*
 * Passes when the value, cast to string, parses as an Int32: "42" passes, while "4.2" and null
 * fail.
 */
using SwitchBox.Utility.ViewFieldValidator.Rules;
using System;

namespace SwitchBox.Utility.ViewFieldValidator.Rules
{
    public class IsNumericRule : BaseRule
    {
        public IsNumericRule() : base(value => Int32.TryParse((string)value, out _), "{0} should be a numeric value")
        {
            
        }
    }
}
