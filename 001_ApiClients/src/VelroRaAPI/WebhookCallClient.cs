/*
 * Reads a company's webhook call logs from the gateway, either as a list within a date range or as
 * one entry by its long id. Replies of 401 and 403 become a local ErrorDTO with the status as its
 * code, and every other reply is parsed as the gateway's ResponseDTO.
 */
using ApiClients.VelroRaAPI.Interfaces;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using VelroRaSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ApiClients.VelroRaAPI
{
    public class WebhookCallClient : IWebhookCallClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;

        public WebhookCallClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["jalvanoGatewayUrl"] + "/integrations/velrora";
        }

        public async Task<ResponseDTO<List<WebhookCallDTO>>> GetWebhookCalls(int wlOperatorId, int companyId, DateTime fromDate, DateTime toDate)
        {
            // The quoted time parts are literal text, so fromDate is sent as its day at T00:00:00
            // and toDate as its day at T23:59:59. A toDate at 09:10 therefore still covers up to
            // the end of that day, and passing the same day twice covers exactly one day.
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/" +
                $"v1/webhookcalls/{wlOperatorId}/{companyId}?fromDate={fromDate:yyyy-MM-dd'T00:00:00'}&toDate={toDate:yyyy-MM-dd'T23:59:59'}");

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<List<WebhookCallDTO>>(new ErrorDTO((int)response.StatusCode, "No access to get web hook call logs"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<WebhookCallDTO>>>();
        }

        public async Task<ResponseDTO<WebhookCallDTO>> GetWebhookCall(int wlOperatorId, int companyId, long id)
        {
            HttpResponseMessage response = await client.GetAsync($"{baseUrl}/" +
                $"v1/webhhokcalls/{wlOperatorId}/{companyId}/{id}");

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<WebhookCallDTO>(new ErrorDTO((int)response.StatusCode, "No access to get web hook call log"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<WebhookCallDTO>>();
        }
    }
}
