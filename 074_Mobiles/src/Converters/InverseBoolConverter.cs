/*
 * Negates a bool in both directions so two-way bindings round-trip; the value must be a bool
 * because it is cast directly.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Mobiles.Converters
{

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
