/*
 * A XAML markup extension that turns an enum type into an array of value and description pairs,
 * for binding a list of choices. The constructor rejects null and validates the type. ProvideValue
 * then emits one EnumerationMember per enum value. Each description is the value's Description
 * attribute text, or its name when it has no such attribute.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Markup;

namespace Employees.Enums
{
    public class EnumerationExtension : MarkupExtension
    {
        private Type _enumType;

        public EnumerationExtension(Type enumType)
        {
            if (enumType == null)
                throw new ArgumentNullException(nameof(enumType));

            EnumType = enumType;
        }

        public Type EnumType
        {
            get { return _enumType; }
            // A Nullable<TEnum> passes this check because the underlying type is tested. Assigning
            // the type that is already set returns early.
            private set
            {
                if (_enumType == value)
                    return;

                var enumType = Nullable.GetUnderlyingType(value) ?? value;

                if (!enumType.IsEnum)
                    throw new ArgumentException("Type must be an Enum.");

                _enumType = value;
            }
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var enumValues = Enum.GetValues(EnumType);

            return enumValues.Cast<object>().Select(enumValue => new EnumerationMember
            {
                Value = enumValue,
                Description = GetDescription(enumValue)
            }).ToArray();
        }

        /// <summary>
        /// Looks up the enum field named by the value's ToString. For example, a member Closed
        /// marked [Description("Plan closed")] yields "Plan closed"; without the attribute it
        /// yields "Closed".
        /// </summary>
        private string GetDescription(object enumValue)
        {
            return EnumType.GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() is DescriptionAttribute descriptionAttribute
              ? descriptionAttribute.Description
              : enumValue.ToString();
        }

        public class EnumerationMember
        {
            public string Description { get; set; }
            public object Value { get; set; }
        }
    }
}
