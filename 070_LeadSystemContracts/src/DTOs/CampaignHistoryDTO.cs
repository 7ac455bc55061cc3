using System;

namespace LeadSystem.Contracts.DTOs
{
    /// <summary>
    /// One audited change to a property of a campaign.
    /// </summary>
    public class CampaignHistoryDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int CampaignId { get; set; }
        public string Property { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public Enums.ActionType Action { get; set; }
        public DateTime Changed { get; set; }
        public string ChangedBy { get; set; }
    }
}
