using System;
using System.Windows.Data;

namespace WpfControls.Converters
{
    /// <summary>
    /// Converts nullable DateTime to boolean for IsClosed checkbox.
    /// Returns true if DateTime is in the past (closed), false otherwise.
    /// </summary>
    public class NullableDateToBoolIsClosedConverter : IValueConverter
    {
        /// <summary>
        /// The value goes through ToString and is parsed back, so both DateTime and date strings in
        /// the current culture are accepted.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            DateTime compareDateTime;

            if (value != null && DateTime.TryParse(value.ToString(), out compareDateTime))
            {
                // Compared with local time, so the value must already be local. A date one second
                // past now stays unchecked until the binding re-evaluates.
                bool isClosed = (compareDateTime < DateTime.Now);
                return isClosed;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
