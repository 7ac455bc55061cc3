/*
 * Sends file generation and reading to the provider registered for the requested FileType. The
 * constructor indexes every injected provider by the FileType it reports. Each call then looks up
 * that entry and passes the remaining arguments straight to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FileGenerators.Enums;
using FileGenerators.Interfaces;
namespace FileGenerators.Services
{
    public class FileService : IFileService
    {
        private readonly Dictionary<FileType, IFileProvider> fileProviders;

        public FileService(IEnumerable<IFileProvider> fileProviders)
        {
            // ToDictionary throws if two providers report the same FileType, so each registered
            // provider needs its own format.
            this.fileProviders = fileProviders.ToDictionary(x => x.FileType, x => x);
        }

        public MemoryStream GenerateFile<T>(IEnumerable<T> data, FileType fileType, bool includeHeader = true, string spreadsheetName = null)
        {
            // A FileType with no provider, such as an int cast to the enum, is rejected here
            // before the dictionary is indexed.
            if (!this.fileProviders.ContainsKey(fileType))
                throw new ArgumentNullException("This file provider is not supported");

            return this.fileProviders[fileType].GenerateFile<T>(data, includeHeader, spreadsheetName);
        }

        public IEnumerable<T> ReadFile<T>(MemoryStream memoryStream, FileType fileType, bool hasHeader, string seperator = ";")
        {
            // The same lookup guard as in GenerateFile applies to reading.
            if (!this.fileProviders.ContainsKey(fileType))
                throw new ArgumentNullException("This file provider is not supported");

            return this.fileProviders[fileType].Import<T>(memoryStream, hasHeader, seperator);
        }
    }
}
