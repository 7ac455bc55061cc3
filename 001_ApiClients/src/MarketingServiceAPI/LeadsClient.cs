/*
 * Calls the marketing service's lead endpoints through the gateway at the configured URL plus
 * /MarketingService/v1/Leads. Each method builds a URL, sends one request through the injected
 * HttpClient, and passes the reply to HelperMethods.ProcessResponse, which yields the typed
 * result. Only Lookup can return without a request, when its input is blank.
 */
using ApiClients;
using Microsoft.Extensions.Configuration;
using MarketingService.Contracts.DTOs;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace ApiClients.MarketingServiceAPI
{
    public class LeadsClient : ILeadsClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        private readonly string leadesServicePath;

        public LeadsClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.baseUrl = configuration["jalvanoGatewayUrl"] + "/MarketingService";
            // Joined to baseUrl with a slash in every method, giving
            // {gateway}/MarketingService/v1/Leads/...
            this.leadesServicePath = $"v1/Leads";
        }

        public async Task<List<TradeDTO>> GetTradeList()
        {
            string url = baseUrl + "/" + leadesServicePath + "/TradeList";
            HttpResponseMessage result = await client.GetAsync(url);

            return await HelperMethods.ProcessResponse<List<TradeDTO>>(result);
        }

        public async Task<LookupDTO> Lookup(string cvr)
        {
            if (string.IsNullOrWhiteSpace(cvr))
                return default(LookupDTO);

            // The value is appended to the path as given: "12345678" gives
            // .../v1/Leads/Lookup/12345678.
            string url = baseUrl + "/" + leadesServicePath + "/Lookup/" + cvr;

            HttpResponseMessage result = await client.GetAsync(url);

            return await HelperMethods.ProcessResponse<LookupDTO>(result);
        }

        public async Task<CompanyMarketingInfoDTO> GetCustomerInformation(int companyId)
        {
            string url = $"{baseUrl}/{leadesServicePath}/GetCustomerInformation/{companyId}";
            HttpResponseMessage result = await client.GetAsync(url);

            return await HelperMethods.ProcessResponse<CompanyMarketingInfoDTO>(result);
        }

        public async Task<bool> UpdateCustomerInformation(CompanyMarketingInfoDTO info)
        {
            string content = JsonSerializer.Serialize(info);

            // The JSON is sent as raw UTF-8 bytes with the media type application/json and no
            // charset parameter. Serialization uses default options, keeping C# property casing.
            var buffer = Encoding.UTF8.GetBytes(content);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            string url = baseUrl + "/" + leadesServicePath + "/UpdateCustomerInformation";

            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, url);
            request.Content = byteContent;

            HttpResponseMessage result = await client.SendAsync(request);

            return await HelperMethods.ProcessResponse<bool>(result);
        }
    }
}
