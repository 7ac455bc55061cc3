using System;

namespace SIPExtensionStates.Models
{
    /// <summary>
    /// Wire shape of one change-log row of a SIP extension state, as the service returns it in the
    /// paged history. Mapped by name onto Presentation.SIPExtensionStateHistory.
    /// </summary>
    public class SIPExtensionStateHistoryDTO
    {
        public int Id { get; set; }
        public int SIPExtensionStateId { get; set; }
        public string ColumnName { get; set; }
        public string Event { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
