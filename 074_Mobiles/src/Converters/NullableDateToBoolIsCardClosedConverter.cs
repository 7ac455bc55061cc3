/*
 * Reports whether a bound close date already lies in the past.
 */
using System;
using System.Windows.Data;

namespace Mobiles.Converters
{
    public class NullableDateToBoolIsCardClosedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Parses the value's string form with the current culture, and null or unparseable
                // input gives false. For example, yesterday's date gives true and tomorrow's gives
                // false.
                if (DateTime.TryParse(value.ToString(), out DateTime closedDate))
                {
                    return closedDate < DateTime.Now ? true : false;
                }
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
