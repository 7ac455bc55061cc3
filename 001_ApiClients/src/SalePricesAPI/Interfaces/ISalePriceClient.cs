/*
 * Declares asynchronous create, read, update and delete calls for SalePriceDTO records under a
 * wlOperatorId, with the list queries narrowed by a FilterTool Filter and results wrapped in
 * ResponseDTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using FilterTool.Models;
using SalesPricesSystem.Contracts.DTOs;

namespace ApiClients.SalePricesAPI.Interfaces
{
    public interface ISalePriceClient
    {
        Task<ResponseDTO<List<SalePriceDTO>>> GetSalePrices(int wlOperatorId, Filter filter);
        /// <summary>
        /// Variant of the list query that passes a currentTime alongside the filter.
        /// </summary>
        Task<ResponseDTO<List<SalePriceDTO>>> GetActiveSalePrices(int wlOperatorId, DateTime currentTime, Filter filter);
        Task<ResponseDTO<SalePriceDTO>> GetSalePrice(int wlOperatorId, int id);
        Task<ResponseDTO<SalePriceDTO>> CreateSalePrice(int wlOperatorId, SalePriceDTO dto);
        Task<ResponseDTO<SalePriceDTO>> UpdateSalePrice(int wlOperatorId, SalePriceDTO dto);
        Task<ResponseDTO> DeleteSalePrice(int wlOperatorId, int id);
    }
}
