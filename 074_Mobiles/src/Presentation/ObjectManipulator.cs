/*
 * Sets or compares a public instance property, found by case-insensitive name, from a text value.
 * Dotted paths such as "Address.PostalCode" are walked one segment per recursive call. Both
 * methods use the same lookup and the same type dispatch: strings, then enums, then nullable
 * types, then Convert.ChangeType for the rest. SetPropertyValue lets conversion exceptions reach
 * the caller, while IsPropertyEqual turns them into false.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Class for setting a property based on name
    /// </summary>
    public class ObjectManipulator
    {
        /// <summary>
        /// Assign the specified value to the target object's specified property.
        /// </summary>
        /// <param name="target">Target object.</param>
        /// <param name="propertyName">
        /// Property name to assign to; nested properties are separated by dots
        /// </param>
        /// <param name="value">New value of the property</param>
        public static bool SetPropertyValue(object target, string propertyName, string value)
        {
            // for nested properties first find the property name
            int pos = propertyName.IndexOf(".");
            // Only a dot after the first character starts nesting; a leading dot or a name with no
            // dot goes to the direct lookup. Example: "Address.PostalCode" gives base "Address"
            // and remaining "PostalCode".
            if (pos > 0)
            {
                string basePropertyName = propertyName.Substring(0, pos);
                PropertyInfo baseProp = target.GetType().GetProperty(basePropertyName, BindingFlags.SetProperty
                                                                                       | BindingFlags.Public
                                                                                       | BindingFlags.Instance
                                                                                       |
                                                                                       BindingFlags.IgnoreCase);
                // If the first segment is not found, control falls through to a lookup of the
                // whole dotted name, which matches nothing, so the method returns false.
                if (baseProp != null)
                {
                    // The intermediate object must be non-null, since the recursive call reads its
                    // type. Deeper paths such as "a.b.c" recurse once per dot.
                    object baseObject = baseProp.GetValue(target);
                    string newPropName = propertyName.Substring(pos + 1);
                    return SetPropertyValue(baseObject, newPropName, value);
                }
            }

            PropertyInfo propertyInfo = target.GetType().GetProperty(propertyName, BindingFlags.SetProperty
                                                                                   | BindingFlags.Public
                                                                                   | BindingFlags.Instance
                                                                                   | BindingFlags.IgnoreCase);
            if (propertyInfo != null)
            {
                Type t = propertyInfo.PropertyType;
                // Matches System.String. The text is trimmed before storing, so " 0412 " is stored
                // as "0412", and the text "null" is stored literally rather than as null. A null
                // value throws here.
                if (t.Name.ToLower() == "string")
                {
                    propertyInfo.SetValue(target, value.Trim());
                    return true;
                }

                if (t.IsEnum)
                {
                    // Parsing ignores case and accepts member names or numeric text; unknown names
                    // throw.
                    propertyInfo.SetValue(target, Enum.Parse(t, value, true));
                    return true;
                }

                if (Nullable.GetUnderlyingType(t) != null) //Nullable type
                {
                    // The literal "null", in any case, clears the property; other text goes
                    // through the type's converter, which yields the underlying value, e.g. "42"
                    // into an int? holding 42.
                    if (value.ToLower() == "null") propertyInfo.SetValue(target, null);
                    else
                    {
                        object convertedValue = TypeDescriptor.GetConverter(t).ConvertFrom(value);
                        propertyInfo.SetValue(target, convertedValue);
                    }

                    return true;
                }

                // any other type assume can be converted directly
                propertyInfo.SetValue(target, Convert.ChangeType(value, propertyInfo.PropertyType));
                // Reached only after the value was stored; Convert.ChangeType uses the current
                // culture, and a failed conversion has already thrown to the caller.
                return true;
            }

            // False means no matching public instance property exists at this level.
            return false;
        }

        /// <summary>
        /// Checks whether the target object's specified property equals the specified value.
        /// </summary>
        /// <param name="target">Target object.</param>
        /// <param name="propertyName">
        /// Property name to compare; nested properties are separated by dots
        /// </param>
        /// <param name="value">Value to compare with</param>
        public static bool IsPropertyEqual(object target, string propertyName, string value)
        {
            // for nested properties first find the property name
            int pos = propertyName.IndexOf(".");
            // Same nesting rule as SetPropertyValue: the first segment is resolved and the rest is
            // compared on the object it returns.
            if (pos > 0)
            {
                string basePropertyName = propertyName.Substring(0, pos);
                PropertyInfo baseProp = target.GetType().GetProperty(basePropertyName, BindingFlags.SetProperty
                                                                                       | BindingFlags.Public
                                                                                       | BindingFlags.Instance
                                                                                       |
                                                                                       BindingFlags.IgnoreCase);
                if (baseProp != null)
                {
                    // A null intermediate object throws, because the lookups that read its type
                    // lie outside the try below.
                    object baseObject = baseProp.GetValue(target);
                    string newPropName = propertyName.Substring(pos + 1);
                    return IsPropertyEqual(baseObject, newPropName, value);
                }
            }

            PropertyInfo propertyInfo = target.GetType().GetProperty(propertyName, BindingFlags.SetProperty
                                                                                   | BindingFlags.Public
                                                                                   | BindingFlags.Instance
                                                                                   | BindingFlags.IgnoreCase);
            if (propertyInfo != null)
            {
                // Every parse, conversion and read below is inside this try, so unparsable text
                // such as an unknown enum name yields false instead of an exception.
                try
                {
                    Type t = propertyInfo.PropertyType;
                    if (t.Name.ToLower() == "string")
                    {
                        var currValue = propertyInfo.GetValue(target);
                        if (currValue == null)
                        {
                            // A null string property matches only the literal "null", in any case.
                            return value.ToLower() == "null";
                        }
                        // Case-insensitive compare where only the given text is trimmed: current
                        // "Oslo" matches " oslo ", but current " Oslo" does not match "Oslo".
                        return currValue.ToString().ToLower() == value.Trim().ToLower();
                    }

                    if (t.IsEnum)
                    {
                        object enumValue = Enum.Parse(t, value, true);
                        var currValue = propertyInfo.GetValue(target);
                        // Both sides are boxed values of the same enum type, so Equals compares
                        // their underlying values.
                        return enumValue.Equals(currValue);
                    }

                    if (Nullable.GetUnderlyingType(t) != null) //Nullable type
                    {
                        if (value.ToLower() == "null")
                        {
                            object currValue = propertyInfo.GetValue(target);
                            // A nullable with no value reads back as null, so "null" matches
                            // exactly that case.
                            return currValue == null;
                        }
                        else
                        {
                            object convertedValue = TypeDescriptor.GetConverter(t).ConvertFrom(value);
                            object currValue = propertyInfo.GetValue(target);
                            // The converter yields the underlying value: "5" for an int? gives a
                            // boxed 5, which equals a current value of 5.
                            return convertedValue.Equals(currValue);
                        }
                    }

                    // any other type assume can be converted directly
                    object convertToValue = Convert.ChangeType(value, propertyInfo.PropertyType);
                    object curValue = propertyInfo.GetValue(target);
                    // ChangeType returns the property's exact type, so Equals compares like with
                    // like; the current culture applies as in SetPropertyValue.
                    return convertToValue.Equals(curValue);
                }
                catch (Exception)
                {
                    return false;
                }                

            }

            return false;
        }
    }
}
