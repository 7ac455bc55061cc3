/*
 * Shows decimal values as Danish-formatted text with two decimals and parses edited text back to
 * decimal with Danish rules. Both directions ignore the culture that WPF passes in, so display and
 * input always agree.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;

namespace Warehouse.Converters
{
    public class DecimalConverter : IValueConverter
    {
        private static readonly CultureInfo dk = new CultureInfo("da-DK");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is decimal d)
            {
                return d.ToString("N2", dk); // → "1.313,00"
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string s = (value as string)?.Trim();

            // Blank input returns Binding.DoNothing, which leaves the source value as it was
            // instead of writing zero.
            if (string.IsNullOrWhiteSpace(s))
                return Binding.DoNothing;

            // With NumberStyles.Any and the Danish culture, '.' is the group separator and ',' the
            // decimal mark, so "1.313,00" gives 1313.00 while "1313.00" gives 131300.
            if (decimal.TryParse(s, NumberStyles.Any, dk, out var dec))
                return dec;

            throw new FormatException("Ugyldigt tal – skriv f.eks. 1313,00");
        }
    }
}
