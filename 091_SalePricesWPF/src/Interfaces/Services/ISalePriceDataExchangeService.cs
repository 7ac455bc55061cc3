/*
 * Declares an asynchronous query for one operator's sale-price data exchange history between two
 * dates, narrowed by a Filter and wrapped in a ResponseDTO.
 */
using CommonDTO;
using FilterTool.Models;
using SalePricesWPF.Presentations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SalePricesWPF.Interfaces.Services
{
    public interface ISalePriceDataExchangeService
    {
        Task<ResponseDTO<List<SalePriceDataExchangeHistory>>> GetDataExchangeHistory(int wlOperatorId, DateTime fromDate, DateTime toDate, Filter filter);
    }
}
