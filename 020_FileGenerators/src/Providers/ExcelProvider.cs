/*
 * Builds and parses Excel workbooks through OpenXMLExcelDocument, using a new document object for
 * each call. Writing adds one sheet holding the data. Reading parses a spreadsheet from the
 * stream's bytes.
 */
using System.Collections.Generic;
using System.Collections;
using FileGenerators.Enums;
using FileGenerators.Interfaces;
using System.IO;
using OpenExcel.Implementations;
namespace FileGenerators.Providers
{
    public class ExcelProvider : IFileProvider
    {
        public FileType FileType => FileType.EXCEL;

        public MemoryStream GenerateFile<T>(IEnumerable<T> data, bool includeHeader = true, string spreadsheetName = null)
        {
            var excelDoc = new OpenXMLExcelDocument();
            // A null name takes the overload without a sheet name, so a name is passed only when
            // the caller gave one.
            if (spreadsheetName != null)
                excelDoc.AppendSpreedSheet(data, spreadsheetName, true);
            else
                excelDoc.AppendSpreedSheet(data, true);

            return new MemoryStream(excelDoc.GetDocument());
        }

        public IEnumerable<T> Import<T>(MemoryStream memoryStream, bool hasHeader, string seperator = ";")
        {
            // ToArray copies the whole stream regardless of its current Position.
            return new OpenXMLExcelDocument(memoryStream.ToArray()).ReadSpreadsheet<T>(hasHeader, false);
        }
    }
}
