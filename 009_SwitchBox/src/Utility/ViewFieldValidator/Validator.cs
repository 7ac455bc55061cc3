/*
 * Checks every public property of an object that carries a ValidateAttribute against that
 * attribute's rule. It collects all failures rather than stopping at the first.
 */
using SwitchBox.Utility.ViewFieldValidator.Rules;
using System;
using System.Reflection;
using System.Text;

namespace SwitchBox.Utility.ViewFieldValidator
{
    public class Validator
    {
       
        public static (bool isValid,string errorMessage) Validate(object obj)
        {
            bool isValid = true;
            StringBuilder errorMessage = new StringBuilder();
            PropertyInfo[] properties = obj.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                // GetCustomAttribute returns at most one ValidateAttribute, so each property is
                // checked by a single rule.
                ValidateAttribute rule = Attribute.GetCustomAttribute(property, typeof(ValidateAttribute)) as ValidateAttribute;
                if (rule != null)
                {
                    var value = property.GetValue(obj);
                    if (!rule.Rule.Validate(value))
                    {
                        // AppendLine plus an extra NewLine leaves a blank line after each message.
                        // For example, a Number of 0 under PositiveNumberRule adds "Number should
                        // be positive".
                        errorMessage.AppendLine(String.Format(rule.Rule.ErrorMessage,property.Name)+ Environment.NewLine);
                        isValid = false;
                    }
                }
            }
            return (isValid, errorMessage.ToString());
        }
    }
}
