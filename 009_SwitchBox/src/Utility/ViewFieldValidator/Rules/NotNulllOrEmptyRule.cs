/*
 * Passes any string with at least one character: null and "" fail, but " " passes.
 */
using System;

namespace SwitchBox.Utility.ViewFieldValidator.Rules
{
    public class NotNulllOrEmptyRule : BaseRule
    {
        public NotNulllOrEmptyRule() : base(value => !String.IsNullOrEmpty((string)value), "{0} cannot be empty")
        {
        }
    }
}
