/*
 * Value converter that yields true when the bound number range is anything other than an HPLMN
 * range; binding back from the target is not supported.
 */
using BackendService.OCH.Contracts.DTO.Transport;
using BackendService.OCH.Contracts.DTO.Transport.Enums;
using System;
using System.Windows.Data;

namespace zalmenix.OCH.View.Converters
{
    class IsIccIrrelevantConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var range = value as NumberRangeDTO;
            if (range == null)
            {
                // A null value or one that is not a NumberRangeDTO counts as irrelevant, so it
                // gives true.
                return true;
            }
            return range.NumberType != NumberType.HPLMN;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
