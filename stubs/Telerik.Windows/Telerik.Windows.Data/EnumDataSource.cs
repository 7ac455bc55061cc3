// Stand-in for Telerik's WPF controls: the members of an enum as items for combo boxes, a plain
// class with no WPF dependency.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// One enum member: its boxed Value, its Name and the text to show (from a Display or
    /// Description attribute when there is one, else the name).
    /// </summary>
    public class EnumMemberViewModel
    {
        public EnumMemberViewModel(object value, string name, string displayName, string description)
        {
            Value = value;
            Name = name;
            DisplayName = displayName;
            Description = description;
        }

        public object Value { get; }

        public string Name { get; }

        public string DisplayName { get; }

        public string Description { get; }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    public static class EnumDataSource
    {
        public static IEnumerable<EnumMemberViewModel> FromType(Type enumType)
        {
            if (enumType == null || !enumType.IsEnum)
            {
                throw new ArgumentException("An enum type is needed.", nameof(enumType));
            }

            var members = new List<EnumMemberViewModel>();
            foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var browsable = field.GetCustomAttribute<BrowsableAttribute>();
                if (browsable != null && !browsable.Browsable)
                {
                    continue;
                }

                var display = field.GetCustomAttribute<DisplayAttribute>();
                var description = field.GetCustomAttribute<DescriptionAttribute>();
                string displayName = display?.GetName() ?? description?.Description ?? field.Name;
                members.Add(new EnumMemberViewModel(field.GetValue(null), field.Name, displayName, display?.GetDescription() ?? description?.Description));
            }

            return members;
        }

        public static IEnumerable<EnumMemberViewModel> FromType<T>()
        {
            return FromType(typeof(T));
        }
    }
}
