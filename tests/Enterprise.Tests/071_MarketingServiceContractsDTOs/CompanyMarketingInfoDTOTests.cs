/*
 * Checks that CompanyMarketingInfoDTO exposes MarketingCompanyContactMethods and
 * MarketingCompanySwitchProviderReasons as the ids taken, in list order, from ContactMethods and
 * SwitchReasons. Here two contact methods give 3 and 7, and one reason gives 5.
 */
using System.Collections.Generic;
using MarketingService.Contracts.DTOs;
using Xunit;

namespace Enterprise.Tests.MarketingServiceTests
{
    public class CompanyMarketingInfoDTOTests
    {
        [Fact]
        public void Id_lists_are_read_from_the_contact_methods_and_switch_reasons()
        {
            var info = new CompanyMarketingInfoDTO
            {
                ContactMethods = new List<MarketingCompanyContactMethodDTO>
                {
                    new MarketingCompanyContactMethodDTO { ContactMethodID = 3 },
                    new MarketingCompanyContactMethodDTO { ContactMethodID = 7 }
                },
                SwitchReasons = new List<MarketingCompanySwitchProviderReasonDTO>
                {
                    new MarketingCompanySwitchProviderReasonDTO { SwitchProviderReasonID = 5 }
                }
            };

            Assert.Equal(new[] { 3, 7 }, info.MarketingCompanyContactMethods);
            Assert.Equal(new[] { 5 }, info.MarketingCompanySwitchProviderReasons);
        }
    }
}
