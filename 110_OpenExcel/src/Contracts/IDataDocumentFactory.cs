using System;
using System.IO;

namespace OpenExcel.Contracts
{
    /// <summary>
    /// Interface for DataDocument factory object.
    /// </summary>
    public interface IDataDocumentFactory
    {
        /// <summary>
        /// Opens an ExcelDocument from a stream.
        /// </summary>
        /// <param name="document">MemoryStream of Excel file.</param>
        /// <returns>ExcelDocument for the extistin memory stream with an excel document.</returns>
        IExcelDocument OpenExcelDocument(Stream document);

        /// <summary>
        /// Opens an ExcelDocument from a byte array.
        /// </summary>
        /// <param name="document">Byte array representation of Excel file.</param>
        /// <returns>ExcelDocument for the extistin memory stream with an excel document.</returns>
        IExcelDocument OpenExcelDocument(byte[] document);
        
        /// <summary>
        /// Opens an ExcelDocument from a file.
        /// </summary>
        /// <param name="path">Path to the Excel file.</param>
        /// <returns>ExcelDocument for the extistin memory stream with an excel document.</returns>
        IExcelDocument OpenExcelDocument(string path);

        /// <summary>
        /// Creates a new Excel document.
        /// </summary>
        /// <returns>ExcelDocument object.</returns>
        IExcelDocument CreateExcelDocument();

        /// <summary>
        /// Opens a CSV document from a stream, with rows mapped to T; mirrors the Excel overload
        /// that takes a stream.
        /// </summary>
        ICSVDocument<T> OpenCSVDocument<T>(Stream document);

        /// <summary>
        /// Opens a CSV document from a byte array, with rows mapped to T.
        /// </summary>
        ICSVDocument<T> OpenCSVDocument<T>(byte[] document);

        /// <summary>
        /// Opens a CSV document from the file at the given path.
        /// </summary>
        ICSVDocument<T> OpenCSVDocument<T>(string path);

        /// <summary>
        /// Creates a new, empty CSV document for records of type T.
        /// </summary>
        ICSVDocument<T> CreateCSVDocument<T>();
    }
}
