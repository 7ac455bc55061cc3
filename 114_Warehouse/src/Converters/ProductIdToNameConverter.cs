using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Warehouse.Converters
{
    /// <summary>
    /// Shows a product id as its name, looked up in the id-to-name dictionary passed as the
    /// converter parameter; an id not in it is shown as the id itself.
    /// </summary>
    public class ProductIdToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int id && parameter is IDictionary<int, string> products && products.TryGetValue(id, out var name))
            {
                return name;
            }

            return value?.ToString() ?? string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The column is read-only.
            throw new NotSupportedException();
        }
    }
}
