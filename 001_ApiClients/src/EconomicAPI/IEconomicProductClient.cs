/*
 * Declares asynchronous product reads, a check of product numbers for a wlOperatorId, and clearing
 * a product cache per wlOperatorId.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.EconomicAPI
{
    public interface IEconomicProductClient
    {
        Task<ResponseDTO<List<EconomicProduct>>> GetProducts(int wl);
        /// <summary>
        /// GetProduct takes a string productNumber and returns a ProductDTO, not the
        /// EconomicProduct model that GetProducts lists.
        /// </summary>
        Task<ResponseDTO<ProductDTO>> GetProduct(int wl, string productNumber);
        Task<ResponseDTO<List<string>>> VerifyProductsInEconomic(int wlOperatorId, List<string> productNumbers);
        Task<ResponseDTO> DeleteProductCache(int wlOperatorId);
    }
}
