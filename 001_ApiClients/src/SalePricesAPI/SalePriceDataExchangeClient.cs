/*
 * Fetches the sale-price data exchange history of one operator between two dates from the
 * sale-prices service, optionally narrowed by a JSON Filter. The base URL is fixed in the
 * constructor. The single method maps 401 or 403 to a local error envelope and otherwise
 * deserializes the body.
 */
using ApiClients.SalePricesAPI.Interfaces;
using CommonDTO;
using FilterTool.Models;
using Microsoft.Extensions.Configuration;
using SalesPricesSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.SalePricesAPI
{
    public class SalePriceDataExchangeClient : ISalePriceDataExchangeClient
    {
        private readonly HttpClient client;
        private readonly string apiUrl;

        public SalePriceDataExchangeClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.apiUrl = configuration["jalvanoGatewayUrl"] + "/saleprices";
            // When a debugger is attached at construction time, the configured gateway URL is
            // replaced by a fixed local address. The path prefix changes too, from "/saleprices"
            // to "/api".
            if (Debugger.IsAttached)
            {
                this.apiUrl = "https://localhost:7196/api";
            }
        }

        public async Task<ResponseDTO<List<SalePriceDataExchangeHistoryDTO>>> GetDataExchangeHistory(int wlOperatorId, DateTime fromDate, DateTime toDate, Filter filter)
        {
            // Both dates are sent without a time of day, so the range is given in whole days.
            string requestUrl = $"{apiUrl}/v1/SalePriceDataExchangeHistories/{wlOperatorId}?fromDate={fromDate:yyyy-MM-dd}&toDate={toDate:yyyy-MM-dd}";
            if (filter != null)
            {
                string filterString = System.Text.Json.JsonSerializer.Serialize(filter);
                // The filter is appended URL-escaped after the date parameters, so it always uses
                // "&".
                requestUrl = $"{requestUrl}&filter={Uri.EscapeDataString(filterString)}";
            }
            var response = await client.GetAsync(requestUrl);
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<List<SalePriceDataExchangeHistoryDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get sale price data exchange"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<SalePriceDataExchangeHistoryDTO>>>();
        }
    }
}
