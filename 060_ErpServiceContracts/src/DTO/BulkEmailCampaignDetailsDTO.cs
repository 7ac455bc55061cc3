/*
 * Pairs a campaign ID with its recipients, carried as a list of BulkEmailRecipientDTO records.
 */
using System.Collections.Generic;

namespace ErpService.Contracts.DTO
{
    public class BulkEmailCampaignDetailsDTO
    {
        public int CampaignID { get; set; }

        public List<BulkEmailRecipientDTO> Receipients { get; set; }
    }
}
