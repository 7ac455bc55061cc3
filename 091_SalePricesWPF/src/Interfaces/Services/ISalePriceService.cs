/*
 * Declares asynchronous list, fetch, create, update and delete calls for sale prices, each scoped
 * by a wlOperatorId and wrapped in a ResponseDTO. The two list calls take a Filter, and
 * GetActiveSalePrices also takes a current time.
 */
using CommonDTO;
using FilterTool.Models;
using SalePricesWPF.Presentations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SalePricesWPF.Interfaces.Services
{
    public interface ISalePriceService
    {
        Task<ResponseDTO<List<SalePrice>>> GetSalePrices(int wlOperatorId, Filter filter);
        Task<ResponseDTO<List<SalePrice>>> GetActiveSalePrices(int wlOperatorId, DateTime currentTime, Filter filter);
        Task<ResponseDTO<SalePrice>> GetSalePrice(int wlOperatorId, int id);
        Task<ResponseDTO<SalePrice>> CreateSalePrice(int wlOperatorId, SalePrice dto);
        Task<ResponseDTO<SalePrice>> UpdateSalePrice(int wlOperatorId, SalePrice dto);
        Task<ResponseDTO> DeleteSalePrice(int wlOperatorId, int id);
    }
}
