/*
 * Declares asynchronous job operations: creating a job header or an order invoice, listing
 * headers, and starting a job for a period.
 */
using CommonDTO;
using Economics.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ApiClients.EconomicAPI
{
    public interface IEconomicJobClient
    {
        Task<ResponseDTO<EconomicJobHeaderDTO>> CreateEconomicHeader(int wlOperatorId, int companyId, int economicJobHeaderId);
        Task<ResponseDTO> CreateOrderInvoice(int wlOperatorId, int companyId, int orderId);
        Task<ResponseDTO<List<EconomicJobHeaderDTO>>> GetEconomicJobHeaders(int wl);
        /// <summary>
        /// The period is passed as a DateTime, and the result carries no payload.
        /// </summary>
        Task<ResponseDTO> StartEconoimcJob(int wl, DateTime period);
    }
}
