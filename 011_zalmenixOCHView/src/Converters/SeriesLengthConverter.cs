/*
 * One-way converter that gives the inclusive length of a series, End minus Start plus one, so a
 * series from 5 to 5 gives 1.
 */
using BackendService.OCH.Contracts.DTO;
using System;
using System.Windows.Data;

namespace zalmenix.OCH.View.Converters
{
    class SeriesLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value of another type throws InvalidCastException here, and null throws once End
            // is read.
            var series = (SerieDTO)value;
            return series.End -series.Start +1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
