// Stand-in for the document part of the commercial document library (DocumentHelper.DevEx.DocumentService):
// fills the bookmarks of the document's Word template with the document helper's own bookmark processor
// (016, DocumentHelper.OpenXMLDocx.DocxBookmarkProcessor); a PDF is the filled Word document converted by
// LibreOffice (Debian's libreoffice-writer-nogui), run headless.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentHelper.OpenXMLDocx;

namespace DocumentHelper.DevEx
{
    public partial class DocumentService
    {
        /// <summary>
        /// The document's first template with its bookmarks filled ("&lt;%Name%&gt;" fills the
        /// bookmarks "Name", "Name_1", ...): each bookmark gets its value, and for each bookmark
        /// table the table row holding the first row's first bookmark is repeated once per row.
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
                    new DocxBookmarkProcessor().ReplaceAllBookmarks(word, document);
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
    }
}
