/*
 * Negates a bool in both directions, so two-way bindings invert symmetrically. Values that are not
 * bool, including null, throw on the cast.
 */
using System;
using System.Windows.Data;

namespace WpfControls.Converters
{
    /// <summary>
    /// Inverts boolean values.
    /// </summary>
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
