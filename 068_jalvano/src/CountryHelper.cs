using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalvano
{
    /// <summary>
    /// Turns rows of the CountryCodes table (optionally joined with a Translation column) into
    /// Country objects.
    /// </summary>
    public static class CountryHelper
    {
        /// <summary>
        /// One country per row, in the order of the table. Name stays the English name (it is what
        /// callers match on); DisplayName is the translation when there is one.
        /// </summary>
        public static List<Country> GetCountries(DataTable countryCodes)
        {
            if (countryCodes == null)
            {
                return new List<Country>();
            }
            return countryCodes.Rows.Cast<DataRow>().Select(row =>
            {
                var translation = ColumnText(row, "Translation");
                return new Country
                {
                    Id = ColumnInt(row, "Id"),
                    Name = ColumnText(row, "Name"),
                    DisplayName = string.IsNullOrWhiteSpace(translation) ? ColumnText(row, "Name") : translation,
                    ISO2Code = ColumnText(row, "ISO2Code"),
                    Code = ColumnInt(row, "Code"),
                };
            }).ToList();
        }

        private static string ColumnText(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && !row.IsNull(column) ? row[column].ToString() : "";
        }

        private static int ColumnInt(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && !row.IsNull(column) && int.TryParse(row[column].ToString(), out int value) ? value : 0;
        }
    }
}
