using System;
using System.Globalization;
using System.Windows.Data;

namespace WpfControls.Converters
{
    /// <summary>
    /// Converts DateTime between UTC and local time zones.
    /// </summary>
    public class UTCToLocalConverter : IValueConverter
    {
        /// <summary>
        /// Converts UTC DateTime to local time for display.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ToLocalTime treats a Kind of Unspecified as UTC, so values read without a Kind are
            // still shifted.
            if (value != null)
                return ((DateTime)value).ToLocalTime();
            else
                return null;
        }

        /// <summary>
        /// Converts local time back to UTC DateTime.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ToUniversalTime treats a Kind of Unspecified as local, which is what picker controls
            // usually produce.
            if (value == null) return null;
            return ((DateTime)value).ToUniversalTime();
        }
    }
}
