/*
 * Turns a null or blank-string image path into DependencyProperty.UnsetValue, so the binding falls
 * back instead of trying to load an empty source; any other value passes through unchanged.
 */
using System;
using System.Windows;
using System.Windows.Data;


namespace RoleSystem.Converters
{
    public class NullImageConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return DependencyProperty.UnsetValue;

            if (value is string && string.IsNullOrWhiteSpace(value.ToString()))
                return DependencyProperty.UnsetValue;

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding.DoNothing leaves the source untouched on a reverse update.
            return Binding.DoNothing;
        }
    }
}
