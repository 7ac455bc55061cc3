using System.Collections.Generic;

namespace TFSSync.Contracts.DTOs
{
    /// <summary>
    /// The state of the TFS work item linked to a task, with its child items.
    /// </summary>
    public class TFSWorkItem
    {
        public int TfsId { get; set; }
        public string TaskName { get; set; }
        public string Status { get; set; }
        public double? RemainingHours { get; set; }
        public double? Guestimate { get; set; }
        public string WorkedOnBy { get; set; }
        public bool IsChild { get; set; }
        public List<TFSWorkItem> Childs { get; set; }
    }
}
