/*
 * Fetches column formatting entries from the service at the "ErpURL" setting with a single GET,
 * returning what HelperMethods.ProcessResponse makes of the response.
 */
using ErpService.Contracts.DTO;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace ApiClients.ErpAPI
{
    public class ErpClient : IErpClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        private readonly string servicePath;

        public ErpClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["ErpURL"];
            servicePath = "api/ColumnFormatting";
        }
        public async Task<List<JalvoTraColumnFormattingSimpleDTO>> GetColumnFormattingsSimple()
        {
            // The URL is base + "/" + api/ColumnFormatting + ?showSimple=true, so a setting that
            // ends with a slash gives a doubled one.
            string url = baseUrl + "/" + servicePath + "?showSimple=true";
            HttpResponseMessage result = await client.GetAsync(url);
            return await HelperMethods.ProcessResponse<List<JalvoTraColumnFormattingSimpleDTO>>(result);
        }
    }
}
