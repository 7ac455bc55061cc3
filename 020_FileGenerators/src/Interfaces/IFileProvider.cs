/*
 * Lets a format-specific provider turn a sequence of objects into an in-memory file and read one
 * back, reporting which FileType it handles.
 */
using System.Collections.Generic;
using System.IO;
using FileGenerators.Enums;

namespace FileGenerators.Interfaces
{
    public interface IFileProvider
    {
        FileType FileType { get; }

        MemoryStream GenerateFile<T>(IEnumerable<T> data, bool includeHeader = true, string spreadsheetName = null);

        IEnumerable<T> Import<T>(MemoryStream memoryStream, bool hasHeader, string seperator = ";");
    }
}
