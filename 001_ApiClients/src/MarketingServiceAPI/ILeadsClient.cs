/*
 * Declares asynchronous trade listing, a lookup by a cvr string, and reading and updating a
 * company's marketing information.
 */
using MarketingService.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.MarketingServiceAPI
{
    public interface ILeadsClient
    {
        Task<List<TradeDTO>> GetTradeList();
        Task<LookupDTO> Lookup(string cvr);
        Task<CompanyMarketingInfoDTO> GetCustomerInformation(int companyId);
        Task<bool> UpdateCustomerInformation(CompanyMarketingInfoDTO info);
    }
}
