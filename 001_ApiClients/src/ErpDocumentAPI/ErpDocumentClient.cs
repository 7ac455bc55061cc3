/*
 * Fetches an ERP document and the list of standard texts from the service at the "ErpURL" setting.
 * Each method issues a GET and deserializes the JSON body only on a success status; otherwise it
 * returns null, so callers must check for null.
 */
using ErpService.Contracts.DTO;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;

namespace ApiClients.ErpDocumentAPI
{
    public class ErpDocumentClient : IErpDocumentClient
    {
        private readonly HttpClient httpClient;
        private readonly string erpUrl;
        private readonly string gettemplate = "api/ERPDocument/GetERPDocument";
        private readonly string getStandardTexts = "api/ERPDocument/GetStandardTexts";

        public ErpDocumentClient(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            erpUrl = configuration["ErpURL"];
        }

        public async Task<ERPDocumentDTO> GetERPDocument(int documentID, int wloperatorID, string language)
        {
            // The language value is placed into the query as given, without URL encoding, so it
            // should only hold characters that are valid in a query string.
            var requestURI = $"{erpUrl}/{gettemplate}?documentID={documentID}&wloperatorID={wloperatorID}&language={language}";
            var response = await httpClient.GetAsync(requestURI);
            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<ERPDocumentDTO>();
            }
            // Any non-2xx status, including not found, yields null instead of an exception.
            return null;
        }

        public async Task<List<StandardTextDTO>> GetStandardTexts()
        {
            var response = await httpClient.GetAsync(erpUrl + "/" + getStandardTexts);
            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadFromJsonAsync<List<StandardTextDTO>>();
            }
            return null;
        }
    }
}
