/*
 * Marks a property for Validator and creates its rule through the rule type's parameterless
 * constructor. A type not derived from BaseRule leaves Rule null.
 */
using SwitchBox.Utility.ViewFieldValidator.Rules;
using System;

namespace SwitchBox.Utility.ViewFieldValidator
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ValidateAttribute : Attribute
    {
        public BaseRule Rule { get; set; }

        public ValidateAttribute(Type ruleType)
        {
            Rule = Activator.CreateInstance(ruleType) as BaseRule;
        }
    }
}
