/*
 * Link row joining one contact method ID to a CompanyMarketingInfoDTO, with creator and creation
 * time; CompanyMarketingInfo points back to the parent.
 */
using System;

namespace MarketingService.Contracts.DTOs
{
    public class MarketingCompanyContactMethodDTO
    {
        public int ContactMethodID { get; set; }

        public int CompanyMarketingInfoID { get; set; }

        public CompanyMarketingInfoDTO CompanyMarketingInfo { get; set; }

        public string CreatedUser { get; set; }

        public DateTime Created { get; set; }
    }
}
