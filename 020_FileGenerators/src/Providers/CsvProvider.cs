/*
 * Builds and parses CSV files through BasicCSVDocument, using a new document object for each call.
 * Writing adds an optional header row and then the data rows. Reading takes the stream bytes and
 * the given separator.
 */
using System.Collections.Generic;
using System.Collections;
using FileGenerators.Enums;
using FileGenerators.Interfaces;
using System.IO;
using OpenExcel.Implementations;
namespace FileGenerators.Providers
{
    public class CsvProvider : IFileProvider
    {
        public FileType FileType => FileType.CSV;

        public MemoryStream GenerateFile<T>(IEnumerable<T> data, bool includeHeader = true, string spreadsheetName = null)
        {
            var csvDoc = new BasicCSVDocument<T>();
            // When includeHeader is false, only the data rows are written.
            if (includeHeader)
                csvDoc.AddHeader();

            csvDoc.AddData(data);

            return new MemoryStream(csvDoc.GetDocument());
        }

        public IEnumerable<T> Import<T>(MemoryStream memoryStream, bool hasHeader, string seperator = ";")
        {
            // ToArray copies the whole stream content whatever its Position, so a stream that has
            // already been read still parses from the start.
            return new BasicCSVDocument<T>(memoryStream.ToArray(), seperator).ReadDocument(hasHeader, false);
        }
    }
}
