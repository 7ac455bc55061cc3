/*
 * One-way WPF converter that shows how many numbers a range spans, counting both its first and
 * last number.
 */
using BackendService.OCH.Contracts.DTO.Transport;
using BackendService.OCH.Contracts.DTO.Transport.Enums;
using System;
using System.Windows.Data;

namespace zalmenix.OCH.View.Converters
{
    public class RangeLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var range = value as NumberRangeDTO;
            if (range != null)
            {
                // Both ends are counted: first 100 and last 109 give 109 - 100 + 1 = 10.
                return range.LastPhoneNumber - range.FirstPhoneNumber + 1;
            }
            // A null value or one that is not a range shows as an empty string instead of a count.
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
