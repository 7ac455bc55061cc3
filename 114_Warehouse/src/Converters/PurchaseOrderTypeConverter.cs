using System;
using System.Globalization;
using System.Windows.Data;
using Warehouse.Contracts.Enums;

namespace Warehouse.Converters
{
    /// <summary>
    /// Shows a purchase order's type in the read-only "Type" column as the translated enum name.
    /// </summary>
    public class PurchaseOrderTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is PurchaseOrderType type)
            {
                return Translations.Translation.GetTranslation(type.ToString());
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The column is read-only.
            throw new NotSupportedException();
        }
    }
}
