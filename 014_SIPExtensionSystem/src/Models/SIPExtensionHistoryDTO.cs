using System;

namespace SIPExtensionSystem.Models
{
    /// <summary>
    /// Wire shape of one change-log row of a SIP extension, as the service returns it in the paged
    /// history. Mapped by name onto Presentation.SIPExtensionHistory.
    /// </summary>
    public class SIPExtensionHistoryDTO
    {
        public int Id { get; set; }
        public int SIPExtensionId { get; set; }
        public string ColumnName { get; set; }
        public string Event { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
