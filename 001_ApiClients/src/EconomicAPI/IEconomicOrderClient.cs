/*
 * Declares asynchronous order reads and creation keyed by wlOperatorId, companyId and orderId.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.EconomicAPI
{
    public interface IEconomicOrderClient
    {
        /// <summary>
        /// Returns a list even though a single orderId is given.
        /// </summary>
        Task<ResponseDTO<List<EconomicOrder>>> GetOrders(int wlOperatorId, int companyId, int orderId);
        Task<ResponseDTO<EconomicOrder>> CreateOrder(int wlOperatorId, int companyId, int orderId);
    }
}
