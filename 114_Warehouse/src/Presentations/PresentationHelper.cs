/*
 * Turns UTC timestamps into Danish-local text for grid columns. It converts them to the "Romance
 * Standard Time" zone and formats them as either a date or a date-time. The nullable overloads
 * return an empty string when there is no value and otherwise call the non-nullable ones.
 */
using System;
using Warehouse.Core.Mappers;

namespace Warehouse.Presentations
{
    static class PresentationHelper
    {
        /// <summary>
        /// The zone is looked up once, when the class is first used. FindSystemTimeZoneById throws
        /// if the id is not registered on the machine.
        /// </summary>
        public static TimeZoneInfo danishTime = TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time");
        public const string dateTimeFormat = "dd/MM yyyy HH':'mm':'ss";
        public const string dateFormat = "dd/MM yyyy";

        public static string GetDanishDateTime(DateTime dateTime)
        {
            // A value whose Kind is Unspecified is treated as UTC, and a Local value makes
            // ConvertTimeFromUtc throw. For example, 12:00:00 UTC in winter becomes 13:00:00.
            return TimeZoneInfo.ConvertTimeFromUtc(dateTime, danishTime).ToString(dateTimeFormat);
        }

        public static string GetDanishDateTime(DateTime? dateTime)
        {
            return dateTime.HasValue ? GetDanishDateTime(dateTime.Value) : "";
        }

        public static string GetDanishDate(DateTime dateTime)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(dateTime, danishTime).ToString(dateFormat);
        }

        public static string GetDanishDate(DateTime? dateTime)
        {
            return dateTime.HasValue ? GetDanishDate(dateTime.Value) : "";
        }

    }
}
