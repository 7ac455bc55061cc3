using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace OpenExcel.Contracts
{
    /// <summary>
    /// Interface that represents CSVDocument object.
    /// </summary>
    /// <typeparam name="T">Generic class that will contains csv data.</typeparam>
    public interface ICSVDocument<T> : IDisposable
    {
        /// <summary>
        /// Adds the generated header string to the CSV document.
        /// </summary>
        /// <returns>ICSVDocument object.</returns>
        ICSVDocument<T> AddHeader();

        /// <summary>
        /// Adds the header names to the CSV document.
        /// </summary>
        /// <param name="header">Header's names to add.</param>
        /// <returns>ICSVDocument object.</returns>
        ICSVDocument<T> AddHeader(params string[] header);

        /// <summary>
        /// Adds the footer values to the CSV document.
        /// </summary>
        /// <param name="header">Footer's values to add.</param>
        /// <returns>ICSVDocument object.</returns>
        ICSVDocument<T> AddFooter(params string[] header);

        /// <summary>
        /// Adds the data to the CSV document.
        /// </summary>
        /// <param name="data">IEnumerable of T to add.</param>
        /// <returns>ICSVDocument object.</returns>
        ICSVDocument<T> AddData(IEnumerable<T> data);

        /// <summary>
        /// Adds the data to the CSV document.
        /// </summary>
        /// <param name="data">Single data point to add.</param>
        ICSVDocument<T> AddData(T data);

        /// <summary>
        /// Parses the CSV document into IEnumerable using the provided parse strategy.
        /// </summary>
        /// <param name="hasHeader">Determines whether to skip header line.</param>
        /// <param name="hasFooter">Determines whether to skip footer line.</param>
        /// <param name="parseStrategy">Strategy to use to convert each line.</param>
        /// <param name="encoding">Encoding to use.</param>
        /// <param name="hasFieldsEnclosedInQuotes">Defines whether to trim double quotes that could be enclosing data fields.</param>
        /// <returns>Enumeration of T with the data.</returns>
        IEnumerable<T> ReadDocument(bool hasHeader, bool hasFooter, System.Func<string[], T> parseStrategy = null, Encoding encoding = null, bool hasFieldsEnclosedInQuotes = true);

        /// <summary>
        /// Gets the CSV document as byte array wtih the provided encoding.
        /// </summary>
        /// <param name="encoding">Encoding to use.</param>
        /// <returns>Byte array representation of the CSV document.</returns>
        byte[] GetDocument(Encoding encoding = null);
    
        /// <summary>
        /// Saves the document into a file with the provided encoding.
        /// </summary>
        /// <param name="path">Path to save the document.</param>
        /// <param name="encoding">Encoding to use.</param>
        void SaveDocument(string path, Encoding encoding = null);
    }
}
