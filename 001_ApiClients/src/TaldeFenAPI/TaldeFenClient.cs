/*
 * Client for an import and billing-data service at the "TaldeFenUrl" setting. It uploads sales and
 * CDR files as multipart forms, reads import logs and raw or rated records for a period, and
 * maintains product mappings. It also triggers normalization or deletion of an import batch. Each
 * call builds its URL by concatenation, sends one request and returns a ResponseDTO. The uploads
 * and the calls that change data turn 401 and 403 into a local error result before reading the
 * body.
 */
using CommonDTO;
using TaldeFen.Contracts;
using TaldeFen.Enums;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace ApiClients.TaldeFenAPI
{
    /// <summary>
    /// Billing data client; "TaldeFenUrl" must end with a slash because paths are
    /// appended without one.
    /// </summary>
    public class TaldeFenClient : ITaldeFenClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        /// <summary>
        /// Shared by all instances. PropertyNameCaseInsensitive lets JSON property names match DTO
        /// properties whatever their casing, so "batchId" and "BatchId" both bind. The uploads,
        /// DeleteProductMapping, NormalizeSalesData and DeleteBatch read without these options.
        /// </summary>
        private static JsonSerializerOptions options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        };
        /// <summary>
        /// Periods are sent in this format after .Date has dropped the time part.
        /// </summary>
        private const string dateFormat = "yyyy-MM-dd";

        public TaldeFenClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            baseUrl = configuration["TaldeFenUrl"];
        }

        #region Data import services
        /// <summary>
        /// The request is built by hand with HttpRequestMessage so that the multipart content can
        /// be attached before SendAsync. The import log of the upload is returned.
        /// </summary>
        public async Task<ResponseDTO<ImportLogDTO>> UploadSalesData(DateTime period, string filepath)
        {
            // The period travels in the query string while the file travels in the body.
            var uri = baseUrl + "v1/Import/Sales?period=" + period.Date.ToString(dateFormat);

            var request = new HttpRequestMessage(HttpMethod.Post, uri);

            var content = new MultipartFormDataContent();
            // File.OpenRead throws before any request is sent if the path is missing or cannot be
            // read.
            var stream = System.IO.File.OpenRead(filepath);
            // The form part is named "file" and carries only the file name, without its directory,
            // taken by Path.GetFileName.
            content.Add(new StreamContent(stream), "file", System.IO.Path.GetFileName(filepath));
            request.Content = content;

            HttpResponseMessage response = await client.SendAsync(request);

            // 401 and 403 are answered locally with an ErrorDTO whose code equals the status, and
            // the body is not parsed. Other failure statuses fall through to deserialization.
            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<ImportLogDTO>(
                    new ErrorDTO((int)response.StatusCode, "No access"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO<ImportLogDTO>>();
        }
        public async Task<ResponseDTO<ImportLogDTO>> UploadCdrData(DateTime period, string filepath)
        {
            var uri = baseUrl + "v1/Import/CDRs?period=" + period.Date.ToString(dateFormat);

            var request = new HttpRequestMessage(HttpMethod.Post, uri);

            var content = new MultipartFormDataContent();
            var stream = System.IO.File.OpenRead(filepath);
            content.Add(new StreamContent(stream), "file", System.IO.Path.GetFileName(filepath));
            request.Content = content;

            HttpResponseMessage response = await client.SendAsync(request);

            if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
            {
                return new ResponseDTO<ImportLogDTO>(
                    new ErrorDTO((int)response.StatusCode, "No access"));
            }

            var resStr = await response.Content.ReadAsStringAsync();

            // This upload reads the body as a string and deserializes it with Newtonsoft.Json
            // instead of System.Text.Json, so Newtonsoft's binding rules apply to this result
            // only.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseDTO<ImportLogDTO>>(resStr);
        }
        /// <summary>
        /// The body is read without a status check, so a failed response is deserialized as if it
        /// were a ResponseDTO.
        /// </summary>
        public async Task<ResponseDTO<List<ImportLogDTO>>> GetLogs()
        {
            var url = baseUrl + "v1/Log";
            HttpResponseMessage response = await client.GetAsync(url);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ImportLogDTO>>>(options);
        }


        public async Task<ResponseDTO<List<ZenranixCDRRawDTO>>> GetRawCdrs(DateTime startPeriod, DateTime? endPeriod)
        {
            // endPeriod is optional: null leaves it out, so the query is only
            // ?startPeriod=yyyy-MM-dd; otherwise &endPeriod=yyyy-MM-dd is appended. The raw sales
            // and rated sales calls repeat this pattern.
            var url = baseUrl + "v1/Data/RawCDRs?startPeriod=" + startPeriod.Date.ToString(dateFormat);
            if (endPeriod != null)
            {
                url += "&endPeriod=" + endPeriod.Value.Date.ToString(dateFormat);
            }
            HttpResponseMessage response = await client.GetAsync(url);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ZenranixCDRRawDTO>>>(options);
        }
        public async Task<ResponseDTO<List<ZenranixSalesRecordRawDTO>>> GetRawSalesRecords(DateTime startPeriod, DateTime? endPeriod)
        {
            var url = baseUrl + "v1/Data/RawSalesRecords?startPeriod=" + startPeriod.Date.ToString(dateFormat);
            if (endPeriod != null)
            {
                url += "&endPeriod=" + endPeriod.Value.Date.ToString(dateFormat);
            }
            HttpResponseMessage response = await client.GetAsync(url);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ZenranixSalesRecordRawDTO>>>(options);
        }
        public async Task<ResponseDTO<List<ZenranixSalesRecordRatedDTO>>> GetRatedSalesRecords(DateTime startPeriod, DateTime? endPeriod)
        {
            var url = baseUrl + "v1/Data/RatedSalesRecords?startPeriod=" + startPeriod.Date.ToString(dateFormat);
            if (endPeriod != null)
            {
                url += "&endPeriod=" + endPeriod.Value.Date.ToString(dateFormat);
            }
            HttpResponseMessage response = await client.GetAsync(url);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ZenranixSalesRecordRatedDTO>>>(options);
        }
        public async Task<ResponseDTO<List<ProductMappingDTO>>> GetProductMappings()
        {
            var url = baseUrl + "v1/Products";
            HttpResponseMessage response = await client.GetAsync(url);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ProductMappingDTO>>>(options);
        }
        public async Task<ResponseDTO<List<WlOperatorDTO>>> GetWlOperators()
        {
            var url = baseUrl + "v1/SupportData/Whitelabels";
            HttpResponseMessage response = await client.GetAsync(url);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<WlOperatorDTO>>>(options);
        }
        public async Task<ResponseDTO<List<ProductDTO>>> GetProducts(int whitelabel)
        {
            var url = $"{baseUrl}v1/SupportData/Products?wlOperator={whitelabel}";
            HttpResponseMessage response = await client.GetAsync(url);
            return await response.Content.ReadFromJsonAsync<ResponseDTO<List<ProductDTO>>>(options);
        }
        public async Task<ResponseDTO<ProductMappingDTO>> AddProductMapping(ProductMappingDTO dto)
        {
            var url = baseUrl + "v1/Products";
            // PostAsJsonAsync serializes the DTO into the body. 401 and 403 become a local error,
            // and any other status is read as a ResponseDTO.
            HttpResponseMessage response = await client.PostAsJsonAsync(url, dto);
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<ProductMappingDTO>(new ErrorDTO((int)response.StatusCode, "No access to create product mappings"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<ProductMappingDTO>>(options);
        }
        public async Task<ResponseDTO<ProductMappingDTO>> UpdateProductMapping(ProductMappingDTO dto)
        {
            var url = baseUrl + "v1/Products";
            // Update uses PUT on the same v1/Products address as create. No id appears in the URL,
            // so the mapping to change is identified only by the DTO's contents.
            HttpResponseMessage response = await client.PutAsJsonAsync(url, dto);
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO<ProductMappingDTO>(new ErrorDTO((int)response.StatusCode, "No access to update product mappings"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO<ProductMappingDTO>>(options);
        }
        public async Task<ResponseDTO> DeleteProductMapping(int id)
        {
            var url = baseUrl + "v1/Products";

            // The mapping id goes into the query string; for example, id 5 gives v1/Products?id=5.
            HttpResponseMessage response = await client.DeleteAsync($"{url}?id={id}");
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO(
                    new ErrorDTO((int)response.StatusCode, "No access to delete product mappings"));
            }
            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
        public async Task<ResponseDTO> NormalizeSalesData(int batchId)
        {
            var url = $"{baseUrl}v1/Normalization/NormalizeSalesData?batchId={batchId}";

            // Normalization is triggered by a GET that carries the batch id.
            HttpResponseMessage response = await client.GetAsync(url);
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO(
                    new ErrorDTO((int)response.StatusCode, "No accesss to normalize data"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }

        public async Task<ResponseDTO> DeleteBatch(BillingType billingType, int batchId)
        {
            // The enum is cast to its integer value for the billingtype query, and the batch is
            // deleted through a GET request.
            var url = baseUrl + $"v1/Import/DeleteBatch?billingtype={(int)billingType}&batchid={batchId}";

            var response = await client.GetAsync(url);
            if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
            {
                return new ResponseDTO(
                    new ErrorDTO((int)response.StatusCode, "No access to delete batches"));
            }

            return await response.Content.ReadFromJsonAsync<ResponseDTO>();
        }
        #endregion
    }
}
