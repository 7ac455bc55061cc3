/*
 * Fetches the change history of one table row from an HTTP service whose base address comes from
 * the ErpURL configuration key. GetDataHistory builds the request path. GetResponse checks the
 * status, reads the JSON body into an ErpResponseDTO and, if that is missing or unsuccessful,
 * tries to rethrow an exception deserialized from the same body. A failure that gets past this
 * becomes an Exception with the service message, or a default text, plus the status code.
 */
using ErpService.Contracts.DTO;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using WPFDialogs.Interfaces;

namespace WPFDialogs.Repositories
{
    public class ErpRepository : IErpRepository
    {
        private readonly HttpClient httpClient;
        private readonly string erpServiceURL;

        public ErpRepository(HttpClient httpClient, IConfiguration configuration)
        {
            this.httpClient = httpClient;
            string erpServiceURL = configuration["ErpURL"];
            // A trailing slash is added when it is missing, so the api/History path joins the base
            // with exactly one separator.
            this.erpServiceURL = (erpServiceURL.EndsWith("/") ? erpServiceURL : erpServiceURL + "/");
        }

        public virtual async Task<List<DataHistoryDTO>> GetDataHistory(string tableName, int tableRowId)
        {
            HttpResponseMessage response = await httpClient.GetAsync(string.Format("{0}api/History/{1}/{2}", erpServiceURL, tableName, tableRowId));

            var result = await GetResponse<List<DataHistoryDTO>>(response);
            
            if (result.Success)
            {
                var mobileDataHistory = result.Value;
                return mobileDataHistory;
            }

            var error = !string.IsNullOrWhiteSpace(result.Message) ? result.Message : "Failed to get history data.";
            if ((int)response.StatusCode > 0)
            {
                error += string.Format("\r\n\r\nStatusCode: {0}", response.StatusCode);
            }
            throw new Exception(error);
        }

        protected async Task<ErpResponseDTO<T>> GetResponse<T>(HttpResponseMessage response)
        {
            // A 400 response skips EnsureSuccessStatusCode so its body can still be read as an
            // error result; any other non-success status throws HttpRequestException.
            if (response.StatusCode != HttpStatusCode.BadRequest)
            {
                response.EnsureSuccessStatusCode();
            }

            string jsonString = await response.Content.ReadAsStringAsync();
            ErpResponseDTO<T> result = JsonConvert.DeserializeObject<ErpResponseDTO<T>>(jsonString);
            if (result == null || !result.Success)
            {
                Exception exception = JsonConvert.DeserializeObject<Exception>(jsonString);
                if (exception != null)
                {
                    throw exception;
                }
            }

            return result;
        }
    }
}
