using System;

namespace GarvoMex.Extensions
{
    /// <summary>
    /// Date text for the grid columns; called both as a static helper on DateTime values and as an
    /// extension on nullable dates.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Formats the date with the given format, or gives an empty text when there is no date
        /// (null, or a DateTime left at its default value).
        /// </summary>
        public static string GetNullableDate(this DateTime? date, string format)
        {
            if (!date.HasValue || date.Value == default(DateTime))
                return string.Empty;
            return date.Value.ToString(format);
        }
    }
}
