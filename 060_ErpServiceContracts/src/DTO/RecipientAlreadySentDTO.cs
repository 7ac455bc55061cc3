/*
 * Records a recipient a bulk email campaign has already sent to: name, email, optional company,
 * the QmailID and an optional sent date.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class RecipientAlreadySentDTO
    {
        public int ID { get; set; }
        public int BulkEmailCampaignID { get; set; }
        public Nullable<int> CompanyID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public int QmailID { get; set; }
        public Nullable<DateTime> SentDate { get; set; }
    }
}
