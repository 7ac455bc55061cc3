/*
 * Converts between bool and WPF Visibility, mapping false to Collapsed rather than Hidden.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Mobiles.Converters
{
    public sealed class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Null or any non-bool value also gives Collapsed.
            if (value is not bool visibility)
                return Visibility.Collapsed;

            return visibility ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value is not Visibility visibility)
                return Visibility.Collapsed;

            // Only Visible gives true; Hidden and Collapsed both give false.
            return visibility == Visibility.Visible;
        }
    }
}
