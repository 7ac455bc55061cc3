/*
 * Link row joining one switch-provider reason ID to a CompanyMarketingInfoDTO, whose SwitchReasons
 * list holds these rows, with creator and creation time.
 */
using System;

namespace MarketingService.Contracts.DTOs
{
    public class MarketingCompanySwitchProviderReasonDTO
    {
        public int SwitchProviderReasonID { get; set; }

        public int CompanyMarketingInfoID { get; set; }

        public CompanyMarketingInfoDTO CompanyMarketingInfo { get; set; }

        public string CreatedUser { get; set; }

        public DateTime Created { get; set; }
    }
}
