/*
 * One campaign entry with its name, an optional send date, and the letter's file name and link.
 */
using System;

namespace MarketingService.Contracts.DTOs
{
    public class ViewCampaignDTO
    {
        public string Name { get; set; }

        public DateTime? SentDate { get; set; }

        public string CampaignLetterFileName { get; set; }

        public string CampaignLetterFileLink { get; set; }
    }
}
