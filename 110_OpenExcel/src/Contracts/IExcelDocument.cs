/*
 * Declares the contract for an Excel workbook built by appending sheets of typed rows, edited or
 * read cell by cell by sheet name, row index and column name, and exported as bytes or saved to a
 * file.
 */
using System.Collections.Generic;

namespace OpenExcel.Contracts
{
    /// <summary>
    /// Extends IDisposable, so callers should dispose each instance when finished with it.
    /// </summary>
    public interface IExcelDocument : System.IDisposable
    {
        IExcelDocument AppendSpreedSheet<T>(IEnumerable<T> data, string spreedSheetName, bool includeHeader = true);

        IExcelDocument AppendSpreedSheet<T>(IEnumerable<T> data, bool includeHeader = true);

        IExcelDocument UpdateCell<T>(string spreadSheetName, int rowIndex, string columnName, T newValue);

        IEnumerable<T> ReadSpreadsheet<T>(string spreadSheetName, bool? hasHeader, bool skipInvalidFooterLines);

        IEnumerable<T> ReadSpreadsheet<T>(bool? hasHeader, bool skipInvalidFooterLines);

        T ReadCell<T>(string spreadSheetName, int rowIndex, string columnName);

        IEnumerable<string> SpreadsheetNames();

        byte[] GetDocument();

        void SaveDocument(string path);
    }
}
