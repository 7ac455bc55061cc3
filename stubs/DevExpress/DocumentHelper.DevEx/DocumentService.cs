// Stand-in for the document part of the commercial document library (DocumentHelper.DevEx.DocumentService):
// fills the bookmarks of the document's Word template (DocumentFormat.OpenXml); a PDF is the filled Word
// document converted by LibreOffice (Debian's libreoffice-writer-nogui), run headless.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace DocumentHelper.DevEx
{
    public partial class DocumentService
    {
        /// <summary>
        /// The document's first template with its bookmarks filled: each bookmark gets its value,
        /// and for each bookmark table the table row holding the first row's bookmarks is repeated
        /// once per row.
        /// </summary>
        public byte[] CreateDocument(Document document, DocumentFormatExt format)
        {
            if (format != DocumentFormatExt.docx && format != DocumentFormatExt.PDF)
            {
                throw new NotSupportedException($"The document stand-in writes Word and PDF documents only, not {format}.");
            }

            var template = document.Files.FirstOrDefault(f => f.Data != null)
                ?? throw new InvalidOperationException("The document has no template file.");

            using (var stream = new MemoryStream())
            {
                stream.Write(template.Data, 0, template.Data.Length);
                using (var word = WordprocessingDocument.Open(stream, true))
                {
                    var body = word.MainDocumentPart.Document.Body;
                    foreach (var table in document.BookmarkTables)
                    {
                        FillTable(body, table);
                    }
                    foreach (var bookmark in document.Bookmarks)
                    {
                        foreach (var start in body.Descendants<BookmarkStart>().Where(b => b.Name == bookmark.Name).ToList())
                        {
                            start.InsertAfterSelf(new Run(new Text(bookmark.Value ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve }));
                        }
                    }
                    AddPictures(word.MainDocumentPart, document);
                    word.MainDocumentPart.Document.Save();
                }
                return format == DocumentFormatExt.PDF ? ToPdf(stream.ToArray()) : stream.ToArray();
            }
        }

        /// <summary>The Word document as PDF, converted by LibreOffice in a folder of its own.</summary>
        private static byte[] ToPdf(byte[] docx)
        {
            string folder = Path.Combine(Path.GetTempPath(), "document-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllBytes(Path.Combine(folder, "document.docx"), docx);
                var start = new ProcessStartInfo("soffice", $"-env:UserInstallation=file://{folder}/profile --headless --convert-to pdf --outdir \"{folder}\" \"{Path.Combine(folder, "document.docx")}\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                using (var process = Process.Start(start))
                {
                    string error = process.StandardError.ReadToEnd();
                    process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    string pdf = Path.Combine(folder, "document.pdf");
                    if (!File.Exists(pdf))
                        throw new InvalidOperationException("LibreOffice did not convert the document to PDF: " + error);
                    return File.ReadAllBytes(pdf);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private static void FillTable(Body body, BookmarkTable table)
        {
            var first = table.BookmarkRows.FirstOrDefault();
            if (first == null)
            {
                return;
            }
            var names = first.Bookmarks.Select(b => b.Name).ToList();
            var templateRow = body.Descendants<TableRow>()
                .FirstOrDefault(r => r.Descendants<BookmarkStart>().Any(b => names.Contains(b.Name)));
            if (templateRow == null)
            {
                return;
            }

            OpenXmlElement previous = templateRow;
            foreach (var row in table.BookmarkRows)
            {
                var copy = (TableRow)templateRow.CloneNode(true);
                foreach (var start in copy.Descendants<BookmarkStart>().ToList())
                {
                    var value = row.Bookmarks.FirstOrDefault(b => b.Name == start.Name)?.Value;
                    if (value != null)
                    {
                        start.InsertAfterSelf(new Run(new Text(value) { Space = SpaceProcessingModeValues.Preserve }));
                    }
                    start.Remove();
                }
                previous.InsertAfterSelf(copy);
                previous = copy;
            }
            templateRow.Remove();
        }
    }
}
