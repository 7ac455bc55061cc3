using System;
using System.Globalization;
using System.Windows.Data;

namespace WpfControls.Converters
{
    /// <summary>
    /// Converter for the grid's decimal columns: shows decimals in Danish format ("1.313,00") and
    /// parses Danish input back, whatever the binding culture (as Warehouse's DecimalConverter).
    /// </summary>
    public class DecimalConverter : IValueConverter
    {
        private static readonly CultureInfo dk = new CultureInfo("da-DK");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-decimal values, including null, show as an empty string.
            if (value is decimal d)
            {
                return d.ToString("N2", dk);
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string s = (value as string)?.Trim();

            // Blank input leaves the source value unchanged.
            if (string.IsNullOrWhiteSpace(s))
                return Binding.DoNothing;

            if (decimal.TryParse(s, NumberStyles.Any, dk, out var dec))
                return dec;

            // The exception fails the binding update, so the source keeps its last valid value.
            throw new FormatException("Ugyldigt tal – skriv f.eks. 1313,00");
        }
    }
}
