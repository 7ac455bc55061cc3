using System.Collections.Generic;

namespace PrefixNVImporter.Contracts.DTOs
{
    /// <summary>
    /// How an uploaded prefix CSV file is read: whether it has a header row, the separator, the
    /// order of its columns, and whether the company's existing prefixes are removed first.
    /// </summary>
    public class PrefixUploadConfigurationDTO
    {
        public bool HasHeader { get; set; }
        public string CSVSeperator { get; set; }
        public bool RemoveExisting { get; set; }
        public List<string> ColumnOrder { get; set; }
    }
}
