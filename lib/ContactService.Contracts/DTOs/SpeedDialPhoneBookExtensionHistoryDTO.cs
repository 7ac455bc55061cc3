using System;

namespace ContactService.Contracts.DTOs
{
    /// <summary>
    /// One logged change of one column of a phone book's extension link.
    /// </summary>
    public class SpeedDialPhoneBookExtensionHistoryDTO
    {
        public int Id { get; set; }
        public int SpeedDialPhoneBookExtensionId { get; set; }
        public string ColumnName { get; set; }
        public string Event { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
