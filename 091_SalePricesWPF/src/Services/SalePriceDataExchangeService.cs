/*
 * Fetches the data exchange history for one operator, date range and filter from the API client
 * and wraps each returned record in a SalePriceDataExchangeHistory presentation object; on failure
 * the client's errors are passed through unchanged.
 */
using ApiClients.SalePricesAPI.Interfaces;
using CommonDTO;
using FilterTool.Models;
using SalePricesWPF.Interfaces.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SalePricesWPF.Presentations;

namespace SalePricesWPF.Services
{
    public class SalePriceDataExchangeService : ISalePriceDataExchangeService
    {
        private readonly ISalePriceDataExchangeClient client;

        public SalePriceDataExchangeService(ISalePriceDataExchangeClient client)
        {
            this.client = client;
        }

        public async Task<ResponseDTO<List<SalePriceDataExchangeHistory>>> GetDataExchangeHistory(int wlOperatorId, DateTime fromDate, DateTime toDate, Filter filter)
        {
            var response = await client.GetDataExchangeHistory(wlOperatorId, fromDate, toDate, filter);
            // On failure Data is not touched; only the error list is carried over into a response
            // of the presentation type.
            if (!response.Success)
            {
                return new ResponseDTO<List<SalePriceDataExchangeHistory>>(response.Errors);
            }

            return new ResponseDTO<List<SalePriceDataExchangeHistory>>(response.Data.Select(x =>
                {
                    return new SalePriceDataExchangeHistory(x);
                }).ToList());
        }
    }
}
