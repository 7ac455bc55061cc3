/*
 * Declares an asynchronous lookup of one EconomicCurrency by its string code, wrapped in a
 * ResponseDTO.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using System.Threading.Tasks;

namespace ApiClients.EconomicAPI
{
    public interface IEconomicCurrenciesClient
    {
        Task<ResponseDTO<EconomicCurrency>> GetCurrencie(int wl, string code);
    }
}
