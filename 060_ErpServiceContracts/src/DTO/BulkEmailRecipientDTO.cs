/*
 * Carries one recipient row of a bulk email campaign: company and contact person, a selection
 * flag, a status string and a sent date.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class BulkEmailRecipientDTO
    {
        public int ID { get; set; }
        public int CampaignID { get; set; }
        public Nullable<int> CompanyID { get; set; }
        public string CompanyName { get; set; }
        public string ContactPersonName { get; set; }
        public string ContactPersonEmailAddress { get; set; }
        /// <summary>
        /// Nullable, so an unset selection stays distinct from false.
        /// </summary>
        public Nullable<bool> Selected { get; set; }
        public string Status { get; set; }
        public Nullable<DateTime> SentDate { get; set; }
    }
}
