/*
 * Holds marketing state for one company: the linked lookup result, contact methods, switch reasons
 * and campaigns. Two read-only properties project the child lists into lists of IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MarketingService.Contracts.DTOs
{
    public class CompanyMarketingInfoDTO
    {
        public int ID { get; set; }

        public int CompanyID { get; set; }

        public virtual LookupResultDTO Lead { get; set; }

        public virtual List<MarketingCompanyContactMethodDTO> ContactMethods { get; set; } = new List<MarketingCompanyContactMethodDTO>();

        /// <summary>
        /// Rebuilt from ContactMethods on every read, so adding to the returned list leaves
        /// ContactMethods unchanged. Throws if ContactMethods has been set to null.
        /// </summary>
        public List<int> MarketingCompanyContactMethods { get => ContactMethods.Select(c => c.ContactMethodID).ToList(); }

        public bool ValidCompany { get; set; }

        public DateTime? RejectionDate { get; set; }

        public bool NeverReshow { get; set; }

        public string OriginalContactMethod { get; set; }

        public string ReasonToSwitchProvider { get; set; }

        public string TradeCode { get; set; }

        public virtual List<MarketingCompanySwitchProviderReasonDTO> SwitchReasons { get; set; } = new List<MarketingCompanySwitchProviderReasonDTO>();

        /// <summary>
        /// Same projection over SwitchReasons, so reasons with IDs 3 and 7 yield [3, 7].
        /// </summary>
        public List<int> MarketingCompanySwitchProviderReasons { get => SwitchReasons.Select(s => s.SwitchProviderReasonID).ToList(); }

        public bool IsOutboundCustomer { get; set; }

        public int? CVR { get; set; }

        public List<ViewCampaignDTO> Campaigns { get; set; } = new List<ViewCampaignDTO>();
    }
}
