using System.Collections.Generic;

namespace DocumentHelper
{
    /// <summary>
    /// A document to print from a template: the values of its bookmarks and bookmark tables, and
    /// where and under which name the result goes.
    /// </summary>
    public class Document
    {
        public Document()
        {
        }

        /// <summary>
        /// A document made from the ERP document template with the given id.
        /// </summary>
        public Document(int documentId)
        {
            DocumentId = documentId;
        }

        public int DocumentId { get; set; }

        public List<Bookmark> Bookmarks { get; set; } = new List<Bookmark>();

        public List<BookmarkTable> BookmarkTables { get; set; } = new List<BookmarkTable>();

        /// <summary>
        /// Pictures put at bookmarks of the template (e.g. an eSIM's QR code).
        /// </summary>
        public List<PictureBookmark> PictureBookmarks { get; set; } = new List<PictureBookmark>();

        /// <summary>
        /// The template files the document is made from.
        /// </summary>
        public List<DocumentTemplate> Files { get; set; } = new List<DocumentTemplate>();

        public string FileName { get; set; }

        public string OutputFolderPath { get; set; }

        public string LogoFilePath { get; set; }

        public bool TempFileDelete { get; set; }
    }
}
