using System;
using System.Globalization;
using System.Windows.Data;

namespace RunPrograms.Converters
{
    /// <summary>
    /// For a group of radio buttons bound to one enum property: a button is checked when the
    /// property holds the value named by its ConverterParameter, and checking it sets that value.
    /// </summary>
    public class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && parameter != null && value.ToString() == parameter.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isChecked && isChecked
                ? Enum.Parse(Nullable.GetUnderlyingType(targetType) ?? targetType, parameter.ToString())
                : Binding.DoNothing;
        }
    }
}
