using System;
using System.Data;

namespace jalvoTra
{
    static public partial class DataSetExtensions
    {
        /// <summary>
        /// The item as a row of the given table (or, with no table, of a new table with one column
        /// per public property, or one column named after the type for a value type, as
        /// ToDataSet builds). Null values become DBNull; with convertToLocalTimezone, DateTime
        /// values are taken as UTC and turned into Danish time. The row is not added to the table.
        /// </summary>
        public static DataRow ConvertToDataRow<T>(this T item, bool convertToLocalTimezone = false, DataTable table = null)
        {
            Type type = typeof(T);
            if (table == null)
            {
                table = new DataTable(type.Name);
                if (type.IsValueType)
                {
                    table.Columns.Add(type.Name, Nullable.GetUnderlyingType(type) ?? type);
                }
                else
                {
                    foreach (var prop in type.GetProperties())
                        table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
                }
            }

            DataRow row = table.NewRow();
            if (type.IsValueType)
            {
                row[type.Name] = ToCellValue(item, convertToLocalTimezone);
            }
            else
            {
                foreach (var prop in type.GetProperties())
                {
                    if (table.Columns.Contains(prop.Name))
                        row[prop.Name] = ToCellValue(item == null ? null : prop.GetValue(item, null), convertToLocalTimezone);
                }
            }
            return row;
        }

        private static object ToCellValue(object value, bool convertToLocalTimezone)
        {
            if (value == null) return DBNull.Value;
            if (convertToLocalTimezone && value is DateTime date)
            {
                TimeZoneInfo localZone = TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time");
                return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(date, DateTimeKind.Utc), localZone);
            }
            return value;
        }
    }
}
