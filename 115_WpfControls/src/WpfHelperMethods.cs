/*
 * Static helpers for a theme-based label color and for the default start or end date of a date
 * range. GetDefaultDate casts an integer to Enums.DateFormType and derives a date from the current
 * local time. isToDate picks the end of the range, and showTime moves a midnight end toward the
 * end of the day.
 */
using System;

namespace WpfControls
{
    public static class WpfHelperMethods
    {
        public static string GetLabelColor(string themeName)
        {
            // Black is the fallback. Only the two listed theme names get the light gray instead.
            string labelColor = "#000000";

            switch (themeName)
            {
                case "Office_Black":
                case "Expression_Dark":
                    labelColor = "#f2f2f2";
                    break;
            }

            return labelColor;
        }

        public static DateTime GetDefaultDate(int dateFormType, bool isToDate = false, bool showTime = false)
        {
            Enums.DateFormType type = (Enums.DateFormType)dateFormType;
            DateTime now = DateTime.Now;
            // ThisMonth is the only case that uses this day. It is the month's last day for an end
            // date and day 1 otherwise, so a 30-day month ends on the 30th.
            int daysInMonth = isToDate ? DateTime.DaysInMonth(now.Year, now.Month) : 1;
            if (type == Enums.DateFormType.Today) now = new DateTime(now.Year, now.Month, now.Day);
            else if (type == Enums.DateFormType.Yesterday) now = new DateTime(now.Year, now.Month, now.Day).AddDays(-1);
            else if (type == Enums.DateFormType.Tomorrow) now = new DateTime(now.Year, now.Month, now.Day).AddDays(1);
            else if (type == Enums.DateFormType.LastMonth) now = isToDate ? new DateTime(now.Year, now.Month, 1).AddDays(-1) : new DateTime(now.Year, now.Month, 1).AddMonths(-1);
            else if (type == Enums.DateFormType.ThisMonth) now = new DateTime(now.Year, now.Month, daysInMonth);
            else if (type == Enums.DateFormType.MonthToDate || type == Enums.DateFormType.YearToDate)
            {
                if (isToDate) now = new DateTime(now.Year, now.Month, now.Day);
                else
                {
                    int month = (type == Enums.DateFormType.YearToDate) ? 1 : now.Month;
                    now = new DateTime(now.Year, month, 1);
                }
            }
            else if (type == Enums.DateFormType.TodayPlus3Months && isToDate) now = now.AddMonths(3);
            if (isToDate && showTime)
            {
                // A midnight end becomes 23:59. Types that keep the current time, and unmatched
                // types, keep their own hour and minute unless either is zero.
                if (now.Hour == 0) now = now.AddHours(23);
                if (now.Minute == 0) now = now.AddMinutes(59);
            }
            return now;
        }
    }
}
