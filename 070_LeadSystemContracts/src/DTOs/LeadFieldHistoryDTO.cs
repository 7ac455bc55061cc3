using System;

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// One audited change to a property of a custom field value of a lead.
    /// </summary>
    public class LeadFieldHistoryDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int LeadId { get; set; }
        public int FieldId { get; set; }
        public string Property { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public Enums.ActionType Action { get; set; }
        public DateTime Changed { get; set; }
        public string ChangedBy { get; set; }
    }
}
