using System.Collections.Generic;

namespace DocumentHelper
{
    /// <summary>
    /// The rows that fill a table of the template; each row is a copy of the template row.
    /// </summary>
    public class BookmarkTable
    {
        public string TableName { get; set; }

        public List<BookmarkRow> BookmarkRows { get; set; } = new List<BookmarkRow>();
    }
}
