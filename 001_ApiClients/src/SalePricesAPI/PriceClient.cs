/*
 * Reads product prices and sale prices from the sale-prices service through the injected
 * HttpClient, sending one GET per method. The only shared state is the base URL fixed in the
 * constructor. Each method turns a 401 or 403 response into a locally built ResponseDTO that
 * carries the status code and a fixed message. Any other response has its body deserialized as the
 * matching ResponseDTO.
 */
using ApiClients.SalePricesAPI.Interfaces;
using Microsoft.Extensions.Configuration;
using SalesPricesSystem.Contracts.DTOs;
using CommonDTO;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.SalePricesAPI
{
    /// <summary>
    /// Every URL is built as the "jalvanoGatewayUrl" setting plus "/saleprices"; a missing setting
    /// leaves just "/saleprices".
    /// </summary>
    public class PriceClient : IPriceClient
    {
        private readonly HttpClient client;

        private readonly string apiUrl;

        public PriceClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.apiUrl = configuration["jalvanoGatewayUrl"] + "/saleprices";
        }

        /// <summary>
        /// Only the date part of validDate is sent, so two times on the same day produce the same
        /// request.
        /// </summary>
        public async Task<ResponseDTO<OrderProductPriceDTO>> GetProductPrice(int wlOperatorId, int companyId, int productId, DateTime validDate)
        {
            var response = await client.GetAsync($"{apiUrl}/v1/Prices/{wlOperatorId}/{companyId}/Products/{productId}?currentDate={validDate:yyyy-MM-dd}");
            // Only 401 and 403 are intercepted here. Any other status, success or error, falls
            // through and its body is read as the response envelope.
            if(response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<OrderProductPriceDTO>(new ErrorDTO((int)response.StatusCode, "No access to get prices on products"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<OrderProductPriceDTO>>();
        }

        public async Task<ResponseDTO<List<OrderProductPriceDTO>>> GetProductPrices(int wlOperatorId, int companyId, DateTime validDate)
        {
            var response = await client.GetAsync($"{apiUrl}/v1/Prices/{wlOperatorId}/{companyId}/Products?currentDate={validDate:yyyy-MM-dd}");
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<List<OrderProductPriceDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get prices on products"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<OrderProductPriceDTO>>>();
        }


        /// <summary>
        /// Requests the same path that SalePriceClient.GetSalePrices uses when it is given no
        /// filter.
        /// </summary>
        public async Task<ResponseDTO<List<SalePriceDTO>>> GetSalePrices(int wlOperatorId)
        {
            var response = await client.GetAsync($"{apiUrl}/v1/SalePrices/{wlOperatorId}");
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<List<SalePriceDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get prices on products"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<SalePriceDTO>>>();
        }
    }
}
