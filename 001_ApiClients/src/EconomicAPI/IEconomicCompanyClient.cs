/*
 * Declares asynchronous company operations keyed by wlOperatorId and companyId that return a plain
 * ResponseDTO with no payload.
 */
using CommonDTO;
using System.Threading.Tasks;

namespace ApiClients.EconomicAPI
{
    public interface IEconomicCompanyClient
    {
        Task<ResponseDTO> CreateOrUpdateCompany(int wlOperatorId, int companyId);
        Task<ResponseDTO> UpdateCompanyEInvoicing(int wlOperatorId, int companyId);
    }
}
