using System.Collections.Generic;
using System.Linq;

namespace ColumnFormattings
{
    /// <summary>
    /// One formatting rule of a program's column: which formatting applies and with what value.
    /// </summary>
    public class ColumnFormatting
    {
        /// <summary>
        /// The rules known to the program; filled when the user's settings are loaded.
        /// </summary>
        public static List<ColumnFormatting> Formattings { get; } = new List<ColumnFormatting>();

        public int ProgramId { get; set; }
        public string ColumnName { get; set; }
        public int FormattingId { get; set; }
        public string FormattingValue { get; set; }

        /// <summary>
        /// The rules of the given kind set on a program's column (name compared without case),
        /// or null when there are none.
        /// </summary>
        public static List<ColumnFormatting> GetColumnFormatting(int programId, string columnName, int formattingId)
        {
            var found = Formattings
                .Where(f => f.ProgramId == programId && f.FormattingId == formattingId && string.Equals(f.ColumnName, columnName, System.StringComparison.OrdinalIgnoreCase))
                .ToList();
            return found.Count == 0 ? null : found;
        }
    }
}
