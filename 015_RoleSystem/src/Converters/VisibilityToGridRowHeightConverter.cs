/*
 * Maps a Visibility to a grid row height. Visible gives an Auto-sized row and any other value
 * gives a zero-height row, so the row collapses along with its content.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace RoleSystem.Converters
{
    [ValueConversion(typeof(Visibility), typeof(GridLength))]
    public class VisibilityToGridRowHeightConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast throws if the bound value isn't a Visibility. Hidden is treated like
            // Collapsed here.
            return (Visibility)value == Visibility.Visible ? new GridLength(1, GridUnitType.Auto) : new GridLength(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
