/*
 * Creates Excel and CSV document objects, either empty or from existing content. Every open
 * overload ends up with a byte array. Stream overloads copy the stream from its current position
 * into memory and leave it open, and path overloads read the whole file. Excel content goes to
 * OpenXMLExcelDocument and CSV content goes to BasicCSVDocument with its default semicolon
 * separator.
 */
using OpenExcel.Contracts;
using System.IO;

namespace OpenExcel.Implementations
{
    public class DataDocumentFactory : IDataDocumentFactory
    {
        public IExcelDocument CreateExcelDocument()
        {
            return new OpenXMLExcelDocument();
        }

        public IExcelDocument OpenExcelDocument(Stream document)
        {
            using (var s = new MemoryStream())
            {
                document.CopyTo(s);
                return this.OpenExcelDocument(s.ToArray());
            }
        }

        public IExcelDocument OpenExcelDocument(byte[] document)
        {
            return new OpenXMLExcelDocument(document);
        }

        public IExcelDocument OpenExcelDocument(string path)
        {
            return new OpenXMLExcelDocument(System.IO.File.ReadAllBytes(path));
        }

        public ICSVDocument<T> CreateCSVDocument<T>()
        {
            // An empty CSV document has no source bytes, so ReadDocument on it fails; only its
            // writing side has data to work with.
            return new BasicCSVDocument<T>();
        }

        public ICSVDocument<T> OpenCSVDocument<T>(Stream document)
        {
            using (var s = new MemoryStream())
            {
                document.CopyTo(s);
                return new BasicCSVDocument<T>(s.ToArray());
            }
        }

        public ICSVDocument<T> OpenCSVDocument<T>(byte[] document)
        {
            return new BasicCSVDocument<T>(document);
        }

        public ICSVDocument<T> OpenCSVDocument<T>(string path)
        {
            return new BasicCSVDocument<T>(System.IO.File.ReadAllBytes(path));
        }
    }
}
