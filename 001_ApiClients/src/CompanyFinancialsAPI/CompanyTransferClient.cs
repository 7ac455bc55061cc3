/*
 * Wraps the company service's CompanyTransfer endpoint in three calls: a GET by operator and
 * company id, and a POST and a PUT that each send a transfer record as JSON. Every call builds its
 * URL by appending straight onto the configured companyServiceUrl. It then hands the raw
 * HttpResponseMessage to HelperMethods.ProcessResponse to turn it into a CompanyTransferDTO.
 */
using System.Threading.Tasks;
using CompanyService.Contracts.DTOs;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System.Net.Http;
using System.Text;

namespace ApiClients.CompanyFinancialsAPI
{
    public partial class CompanyTransferClient : ICompanyTransferClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        private readonly string CompanyTransferInfoServicePath;

        public CompanyTransferClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["companyServiceUrl"];
            CompanyTransferInfoServicePath = "CompanyTransfer";
        }

        public async Task<CompanyTransferDTO> GetCompanyTransferInfo(int wloperatorId, int companyId)
        {
            // For operator 3 and company 42 this yields '{baseUrl}CompanyTransfer/3/42'.
            var url = $"{baseUrl}CompanyTransfer/{wloperatorId}/{companyId}";

            var result = await client.GetAsync(url);

            return await HelperMethods.ProcessResponse<CompanyTransferDTO>(result);
        }

        public async Task<CompanyTransferDTO> CreateCompanyTransferInfo(CompanyTransferDTO companyTransferInfo)
        {
            // Newtonsoft writes property names as declared on the DTO, and
            // UpdateCompanyTransferInfo sends the same body shape to the same URL with PUT instead
            // of POST.
            var content = new StringContent(JsonConvert.SerializeObject(companyTransferInfo), Encoding.UTF8, "application/json");
            var url = baseUrl + "CompanyTransfer/";

            var result = await client.PostAsync(url, content);
            return await HelperMethods.ProcessResponse<CompanyTransferDTO>(result);
        }

        public async Task<CompanyTransferDTO> UpdateCompanyTransferInfo(CompanyTransferDTO companyTransferInfo)
        {
            var content = new StringContent(JsonConvert.SerializeObject(companyTransferInfo), Encoding.UTF8, "application/json");
            var url = baseUrl + "CompanyTransfer/";

            var result = await client.PutAsync(url, content);
            return await HelperMethods.ProcessResponse<CompanyTransferDTO>(result);
        }
    }
}
