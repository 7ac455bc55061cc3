/*
 * Maps a bool binding value to Visible or Collapsed and back, and treats any input that isn't a
 * bool as Collapsed.
 */
using System;
using System.Windows;
using System.Windows.Data;


namespace RoleSystem.Converters
{
    public sealed class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and boxed values of any other type land here, so a missing flag hides the
            // element instead of throwing on the cast below.
            if (!(value is bool))
                return Visibility.Collapsed;

            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is Visibility))
                return Visibility.Collapsed;

            // Only Visible maps to true; Hidden and Collapsed both give false.
            return (Visibility)value == Visibility.Visible;
        }
    }
}
