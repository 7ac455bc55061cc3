/*
 * Pairs a validation predicate with an error format string whose {0} placeholder Validator fills
 * with the failing property's name.
 */
using System;

namespace SwitchBox.Utility.ViewFieldValidator.Rules
{
    public class BaseRule
    {
        public Func<object, bool> Validate { get; set; }
        
        public string ErrorMessage { get; set; }


        public BaseRule(Func<object, bool> validate, string errorMessage)
        {
            Validate = validate;  
            ErrorMessage = errorMessage;
        }
    }
}
