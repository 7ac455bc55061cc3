using System.Collections.Generic;

namespace DocumentHelper
{
    /// <summary>
    /// The bookmark values of one table row.
    /// </summary>
    public class BookmarkRow
    {
        public List<Bookmark> Bookmarks { get; set; } = new List<Bookmark>();
    }
}
