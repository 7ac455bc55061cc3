/*
 * Queries warehouse statistics for a white-label operator: purchase summaries and lines, sales,
 * all transactions, unique ware history and storage cards. Each method builds a GET query string
 * from the base URL, the wlOperator id, dates reduced to their day, and optional filters. It then
 * passes the response to HelperMethods.ProcessResponseDTO to get the typed ResponseDTO. Only the
 * URL building differs between methods, and nothing is kept between calls.
 */
using ApiClients;
using ApiClients.WarehouseAPI;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Warehouse.Contracts.StatisticDTO;
using Warehouse.Contracts.DTO;
using System.Threading.Tasks;


namespace ApiClients.WarehouseAPI
{
    public class WarehouseStatisticsClient : IWarehouseStatisticsClient
    {
        private readonly HttpClient client;
        private readonly string baseUrl;
        /// <summary>
        /// The format sends day only. Every date passes through .Date first, so no time of day
        /// reaches the query.
        /// </summary>
        private const string dateFormat = "yyyy-MM-dd";
        public WarehouseStatisticsClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            // Paths are appended without a leading slash, e.g. "v1/Statistics/Sales", so this
            // setting must end with a slash.
            baseUrl = configuration["WarehouseUrl"];
        }

        public async Task<ResponseDTO<List<IncomingStatDTO>>> GetPurchaseStatisticsSummary(int wlOperator, DateTime from, DateTime to, int? supplier)
        {
            // A from value at 14:30 is sent as its yyyy-MM-dd day alone; both ends of the range
            // are whole days with no time.
            string uri = $"{baseUrl}v1/Statistics/PurchasesSummary?" +
                $"wlOperator={wlOperator}" +
                $"&from=" + from.Date.ToString(dateFormat) +
                "&to=" + to.Date.ToString(dateFormat);
            // Without a supplier, the parameter is left out rather than sent empty.
            if (supplier.HasValue)
                uri += $"&supplier={supplier.Value}";
            HttpResponseMessage response = await client.GetAsync(uri);
            return await HelperMethods.ProcessResponseDTO<List<IncomingStatDTO>>(response);
        }
        public async Task<ResponseDTO<List<IncomingStatLineDTO>>> GetPurchaseStatistics(int wlOperator, DateTime from, DateTime to, int? productId, int? supplier = null, bool includeUniqueId = false)
        {
            // A bool interpolates as "True" or "False", so by default the query carries
            // includeUniqueId=False.
            string uri = $"{baseUrl}v1/Statistics/Purchases?" +
                $"wlOperator={wlOperator}" +
                $"&from=" + from.Date.ToString(dateFormat) +
                "&to=" + to.Date.ToString(dateFormat) +
                $"&includeUniqueId={includeUniqueId}";
            // supplier and then productId are appended only when they have values; otherwise
            // neither appears in the query.
            if (supplier.HasValue)
                uri += $"&supplier={supplier.Value}";
            if (productId.HasValue)
                uri += $"&productId={productId.Value}";
            HttpResponseMessage response = await client.GetAsync(uri);
            return await HelperMethods.ProcessResponseDTO<List<IncomingStatLineDTO>>(response);
        }
        public async Task<ResponseDTO<List<OutgoingStatLineDTO>>> GetSalesStatistics(int wlOperator, DateTime from, DateTime to)
        {
            string uri = $"{baseUrl}v1/Statistics/Sales?" +
                $"wlOperator={wlOperator}" +
                $"&from=" + from.Date.ToString(dateFormat) +
                "&to=" + to.Date.ToString(dateFormat);
            HttpResponseMessage response = await client.GetAsync(uri);
            return await HelperMethods.ProcessResponseDTO<List<OutgoingStatLineDTO>>(response);

        }
        public async Task<ResponseDTO<List<StorageMovementDTO>>> GetTransactions(int wlOperator, DateTime from, DateTime to)
        {
            string uri = $"{baseUrl}v1/Statistics/AllTransactions?" +
                $"wlOperator={wlOperator}" +
                $"&from=" + from.Date.ToString(dateFormat) +
                "&to=" + to.Date.ToString(dateFormat);

            HttpResponseMessage response = await client.GetAsync(uri);
            return await HelperMethods.ProcessResponseDTO<List<StorageMovementDTO>>(response);
        }

        public async Task<ResponseDTO<List<UniqueWareStatLineDTO>>> GetUniqueWareHistory(int wlOperator, int productId, string uniqueId)
        {
            string uri = $"{baseUrl}v1/Statistics/UniqueWareHistory?wlOperator={wlOperator}";
            // Zero and negative ids are both sent as productId=0, so this parameter is always
            // present, unlike in GetPurchaseStatistics.
            if (productId > 0)
                uri += $"&productId={productId}";
            else
                uri += "&productId=0";

            // uniqueId is appended as given, and only when it is neither null nor empty.
            if (!String.IsNullOrEmpty(uniqueId))
                uri += "&uniqueId=" + uniqueId;

            HttpResponseMessage response = await client.GetAsync(uri);
            return await HelperMethods.ProcessResponseDTO<List<UniqueWareStatLineDTO>>(response);
        }


        public async Task<ResponseDTO<List<StorageCardWhitelabelDTO>>> GetStorageCard(int wlOperator, DateTime ultimo)
        {
            // ultimo is reduced to its day with the same format as the range dates.
            string uri = $"{baseUrl}v1/Statistics/StorageCard?" +
                 $"wlOperator={wlOperator}" +
                 "&ultimo=" + ultimo.Date.ToString(dateFormat);
            HttpResponseMessage response = await client.GetAsync(uri);
            return await HelperMethods.ProcessResponseDTO<List<StorageCardWhitelabelDTO>>(response);
        }

    }
}
