/*
 * Declares asynchronous price lookups: one product's OrderProductPriceDTO or a list for a company,
 * each as valid on a given date, plus the SalePriceDTO list for an operator.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using SalesPricesSystem.Contracts.DTOs;

namespace ApiClients.SalePricesAPI.Interfaces
{
    public interface IPriceClient
    {
        Task<ResponseDTO<OrderProductPriceDTO>> GetProductPrice(int wlOperatorId, int companyId, int productId, DateTime validDate);
        Task<ResponseDTO<List<OrderProductPriceDTO>>> GetProductPrices(int wlOperatorId, int companyId, DateTime validDate);
        Task<ResponseDTO<List<SalePriceDTO>>> GetSalePrices(int wlOperatorId); 
    }
}
