/*
 * Shows stored UTC DateTime values in local time and converts edits back to UTC.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Mobiles.Converters
{
    public class UTCToLocalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // ToLocalTime treats a DateTime whose Kind is Unspecified as UTC and returns a
                // Local one unchanged.
                DateTime dateTime = (DateTime)value;
                return dateTime.ToLocalTime();
            }
            return null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null passes through as null so clearing a bound value leaves the model value empty.
            if (value == null)
                return null;
            DateTime dateTime = (DateTime)value;
            // Here a DateTime whose Kind is Unspecified is treated as local time.
            return dateTime.ToUniversalTime();
        }
    }
}
