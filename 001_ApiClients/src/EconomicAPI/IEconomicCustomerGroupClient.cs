/*
 * Declares an asynchronous lookup of one customer group by its number for a given wl.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using System.Threading.Tasks;

namespace ApiClients.EconomicAPI
{
    public interface IEconomicCustomerGroupClient
    {
        Task<ResponseDTO<EconomicCustomerGroup>> GetCustomerGroup(int wl, int customerGroupNumber);
    }
}
