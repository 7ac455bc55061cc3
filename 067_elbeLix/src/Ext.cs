using System;

namespace elbeLix
{
    public static class Ext
    {
        private static readonly string[] SizeSuffixes = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };

        /// <summary>
        /// Shows a byte count in the largest unit (1024 steps) that keeps the number at 1 or more,
        /// e.g. 1572864 with 1 decimal gives "1.5 MB".
        /// </summary>
        public static string ToPrettySize(this long value, int decimalPlaces = 0)
        {
            if (value < 0)
                return "-" + ToPrettySize(-value, decimalPlaces);

            int unit = 0;
            decimal size = value;
            while (size >= 1024 && unit < SizeSuffixes.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return string.Format("{0} {1}", Math.Round(size, decimalPlaces).ToString("N" + decimalPlaces), SizeSuffixes[unit]);
        }
    }
}
