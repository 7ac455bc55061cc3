/*
 * Declares one asynchronous query for an operator's SalePriceDataExchangeHistoryDTO entries
 * between a fromDate and toDate, further narrowed by a FilterTool Filter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using FilterTool.Models;
using SalesPricesSystem.Contracts.DTOs;

namespace ApiClients.SalePricesAPI.Interfaces
{
    public interface ISalePriceDataExchangeClient
    {
        Task<ResponseDTO<List<SalePriceDataExchangeHistoryDTO>>> GetDataExchangeHistory(int wlOperatorId, DateTime fromDate, DateTime toDate, Filter filter);
    }
}
