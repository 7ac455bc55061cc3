/*
 * Checks that DocxBookmarkProcessor writes values into Word bookmarks and repeats table rows.
 * Marked builds a paragraph with a bookmark around plain text runs. Fill puts a body into a new
 * in-memory Word package, runs ReplaceAllBookmarks on it, and returns the processed body. Each
 * test then compares the text of paragraphs or table rows.
 */
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentHelper.OpenXMLDocx;
using Xunit;
using Bookmark = DocumentHelper.Bookmark;
using BookmarkRow = DocumentHelper.BookmarkRow;
using BookmarkTable = DocumentHelper.BookmarkTable;

namespace Enterprise.Tests.DocumentHelperTests
{
    public class DocxBookmarkProcessorTests
    {
        /// <summary>
        /// BookmarkStart and BookmarkEnd share the id, which is how Open XML pairs them; the runs
        /// between them form the bookmarked range.
        /// </summary>
        private static Paragraph Marked(string id, string name, params string[] runs)
        {
            var paragraph = new Paragraph(new BookmarkStart { Id = id, Name = name });
            foreach (var text in runs)
                paragraph.AppendChild(new Run(new Text(text)));
            paragraph.AppendChild(new BookmarkEnd { Id = id });
            return paragraph;
        }

        /// <summary>
        /// Returns the in-memory Body element tree, which the assertions go on to read after the
        /// package and stream are disposed.
        /// </summary>
        private static Body Fill(Body body, DocumentHelper.Document values)
        {
            using (var stream = new MemoryStream())
            using (var word = WordprocessingDocument.Create(stream, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                // The main document part must exist before the processor can reach the body
                // through MainDocumentPart.
                word.AddMainDocumentPart().Document = new Document(body);
                new DocxBookmarkProcessor().ReplaceAllBookmarks(word, values);
                return word.MainDocumentPart.Document.Body;
            }
        }

        [Fact]
        public void Bookmarks_get_their_values()
        {
            // "<%Kunde%>" is looked up as "kunde", and so is the template's "Kunde_1".
            var body = Fill(new Body(Marked("1", "Kunde_1", "old ", "text"), Marked("2", "Empty")),
                new DocumentHelper.Document
                {
                    Bookmarks = { new Bookmark { Name = "<%Kunde%>", Value = "Jensen" }, new Bookmark { Name = "empty", Value = "new" } }
                });

            // Paragraphs stay in document order: the first holds Kunde_1 and the second holds
            // Empty.
            var paragraphs = body.Elements<Paragraph>().ToList();
            // The first run of the range takes the value; the later one is left with empty text.
            Assert.Equal(new[] { "Jensen", "" }, paragraphs[0].Elements<Run>().Select(r => r.InnerText));
            // A bookmark with no runs still receives its value, and the name Empty is matched by
            // the value named "empty".
            Assert.Equal("new", paragraphs[1].InnerText);
        }

        [Fact]
        public void Table_row_is_repeated_per_bookmark_row()
        {
            // Only this row holds the bookmark. The header row has none and must appear exactly
            // once.
            var template = new TableRow(new TableCell(Marked("3", "line", "x")));
            var table = new BookmarkTable();
            foreach (var value in new[] { "a", "b" })
                table.BookmarkRows.Add(new BookmarkRow { Bookmarks = { new Bookmark { Name = "line", Value = value } } });

            // The table is a plain header row followed by the template row.
            var body = Fill(new Body(new Table(new TableRow(new TableCell(new Paragraph(new Run(new Text("head"))))), template)),
                new DocumentHelper.Document { BookmarkTables = { table } });

            // The template row is replaced by one copy for each BookmarkRow, in order, each filled
            // from that row's values; the header keeps its place.
            Assert.Equal(new[] { "head", "a", "b" }, body.Descendants<TableRow>().Select(r => r.InnerText));
        }

        [Fact]
        public void Table_row_holding_a_bookmark_twice_is_repeated_per_bookmark_row()
        {
            // "line_1" and "line_2" both fall under "line".
            var template = new TableRow(new TableCell(Marked("3", "line_1", "x")), new TableCell(Marked("4", "line_2", "y")));
            var table = new BookmarkTable();
            foreach (var value in new[] { "a", "b" })
                table.BookmarkRows.Add(new BookmarkRow { Bookmarks = { new Bookmark { Name = "line", Value = value } } });

            // The table has no header; the template row is its only row.
            var body = Fill(new Body(new Table(template)), new DocumentHelper.Document { BookmarkTables = { table } });

            // Each copy fills both cells with the same row value, so the rows read "aa" then "bb".
            // The template texts x and y are gone.
            Assert.Equal(new[] { "aa", "bb" }, body.Descendants<TableRow>().Select(r => r.InnerText));
        }
    }
}
