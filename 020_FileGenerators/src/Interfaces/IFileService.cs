/*
 * Lets callers write or read a file by naming a FileType, without picking a provider themselves.
 */
using System.Collections.Generic;
using System.IO;
using FileGenerators.Enums;

namespace FileGenerators.Interfaces
{
    public interface IFileService
    {
        MemoryStream GenerateFile<T>(IEnumerable<T> data, FileType fileType, bool includeHeader = true, string spreadsheetName = null);

        IEnumerable<T> ReadFile<T>(MemoryStream memoryStream, FileType fileType, bool hasHeader, string seperator = ";");
    }
}
