using System;

namespace jalvano.Leads.DTO
{
    /// <summary>
    /// Campaign DTO model
    /// </summary>
    public class CampaignDTO : ViewCampaignDTO
    {
        /// <summary>
        /// campaign table PK
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// creation date
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// status on the campaign
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// empty attention word
        /// </summary>
        public string EmptyAttentionReplace { get; set; }

        /// <summary>
        /// final file name
        /// </summary>
        public string FinalFileName { get; set; }

        /// <summary>
        /// orginal file name
        /// </summary>
        public string OriginalFileName { get; set; }

        /// <summary>
        /// original file location
        /// </summary>
        public string OriginalFileLink { get; set; }

        /// <summary>
        /// final file location
        /// </summary>
        public string FinalFileLink { get; set; }

        /// <summary>
        /// campaign attachment file data for accounting letter purpose
        /// </summary>
        public string CampaignLetterFileData { get; set; }

    }

    /// <summary>
    /// View models for Campaigns
    /// </summary>
    public class ViewCampaignDTO : EditableDTO
    {
        /// <summary>
        /// campaign name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// sent date to campaign target
        /// </summary>
        public DateTime? SentDate { get; set; }

        /// <summary>
        /// CampaignLetterFileLink
        /// </summary>
        public string CampaignLetterFileLink { get; set; }
        /// <summary>
        /// CampaignLetterFileName
        /// </summary>
        public string CampaignLetterFileName { get; set; }
    }
}
