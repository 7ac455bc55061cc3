/*
 * Wraps a warehouse statistics API client and turns its responses into presentation objects for
 * the view models. Each method makes one client call. On failure it returns the client's errors in
 * a new ResponseDTO. Otherwise it converts the returned UTC timestamps in place to the zone held
 * in tz, then wraps each DTO in its presentation type. The unique ware history and storage card
 * methods skip the time conversion, and the storage card DTOs are returned without wrapping.
 */
using ApiClients.WarehouseAPI;
using CommonDTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Warehouse.Contracts.DTO;
using Warehouse.Contracts.StatisticDTO;
using Warehouse.Presentations;
using WarehouseStatisticsClient = ApiClients.WarehouseAPI.IWarehouseStatisticsClient;

namespace Warehouse.Services
{
    public class StatisticService : IStatisticService
    {
        private readonly WarehouseStatisticsClient client;
        /// <summary>
        /// Looked up by its system id while the instance is constructed; FindSystemTimeZoneById
        /// throws if the host does not know that id, so construction then fails.
        /// </summary>
        private readonly TimeZoneInfo tz = TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time");
        /// <summary>
        /// No separator is added when this is joined to a transaction's SourceUrl, so a relative
        /// path such as orders/7 becomes this address followed directly by orders/7.
        /// </summary>
        private readonly string baseUrl = "https://warehouse.example/";
        public StatisticService(WarehouseStatisticsClient client) 
        {
            this.client = client;
        }

        public async Task<ResponseDTO<List<SupplierStatistic>>> GetPurchaseSummaries(int wlOperator, DateTime from, DateTime to, int? supplier)
        {
            var response = await client.GetPurchaseStatisticsSummary(wlOperator, from, to, supplier);
            // On failure only the errors are passed on and Data is never read, so the conversion
            // below runs only on successful responses.
            if (!response.Success) return new ResponseDTO<List<SupplierStatistic>>(response.Errors);

            // The DTOs are changed in place, so the presentation objects built below receive times
            // already converted; ConvertTimeFromUtc treats the input as UTC and throws for values
            // whose Kind is Local.
            response.Data.ForEach(x =>
            {
                x.FromDate = TimeZoneInfo.ConvertTimeFromUtc(x.FromDate, tz);
                x.ToDate = TimeZoneInfo.ConvertTimeFromUtc(x.ToDate, tz);
            });

            var res = response.Data.Select(x => new SupplierStatistic(x)).ToList();
            return new ResponseDTO<List<SupplierStatistic>>(res);
        }
        public async Task<ResponseDTO<List<PurchaseTransaction>>> GetPurchaseStatistic(int wlOperator, DateTime from, DateTime to, int? productId, int? supplier, bool includeUniqueId)
        {
            var response = await client.GetPurchaseStatistics(wlOperator, from, to, productId, supplier, includeUniqueId);
            if (!response.Success) return new ResponseDTO<List<PurchaseTransaction>>(response.Errors);

            response.Data.ForEach(x =>
            {
                x.FromDate = TimeZoneInfo.ConvertTimeFromUtc(x.FromDate, tz);
                x.ToDate = TimeZoneInfo.ConvertTimeFromUtc(x.ToDate, tz);
            });

            var res = response.Data.Select(x => new PurchaseTransaction(x)).ToList();
            return new ResponseDTO<List<PurchaseTransaction>>(res);
        }
        public async Task<ResponseDTO<List<SaleTransaction>>> GetSaleSummaries(int wlOperator, DateTime from, DateTime to)
        {
            var response = await client.GetSalesStatistics(wlOperator, from, to);
            if (!response.Success) return new ResponseDTO<List<SaleTransaction>>(response.Errors);

            response.Data.ForEach(x =>
            {
                x.FromDate = TimeZoneInfo.ConvertTimeFromUtc(x.FromDate, tz);
                x.ToDate = TimeZoneInfo.ConvertTimeFromUtc(x.ToDate, tz);
            });

            var res = response.Data.Select(x => new SaleTransaction(x)).ToList();
            return new ResponseDTO<List<SaleTransaction>>(res);
        }
        public async Task<ResponseDTO<List<Transaction>>> GetTransactions(int wlOperator, DateTime from, DateTime to)
        {
            var response = await client.GetTransactions(wlOperator, from, to);
            if (!response.Success) return new ResponseDTO<List<Transaction>>(response.Errors);

            response.Data.ForEach(x =>
            {
                x.TransactionDate = TimeZoneInfo.ConvertTimeFromUtc(x.TransactionDate, tz);
                // The combined address is stored back on the DTO before it is wrapped.
                x.SourceUrl = $"{baseUrl}{x.SourceUrl}";
            });

            var res = response.Data.Select(x => new Transaction(x)).ToList();
            return new ResponseDTO<List<Transaction>>(res);
        }

        public async Task<ResponseDTO<List<UniqueWareTransaction>>> GetUniqueWareHistory(int wlOperator, int productId, string uniqueWare)
        {
            // Checked before any client call: a product id above zero or a non-empty unique ware
            // string is enough, and only when both are missing is a plain Exception thrown instead
            // of an error response.
            if (productId <= 0 && string.IsNullOrEmpty(uniqueWare)) throw new Exception("Enten sæt unikt ID eller produkt ID");
            var response = await client.GetUniqueWareHistory(wlOperator, productId, uniqueWare);
            if (!response.Success) return new ResponseDTO<List<UniqueWareTransaction>>(response.Errors);


            // Unlike the other statistics methods, no timestamps are converted here.
            var res = response.Data.Select(x => new UniqueWareTransaction(x)).ToList();
            return new ResponseDTO<List<UniqueWareTransaction>>(res);
        }

        public async Task<ResponseDTO<List<StorageCardWhitelabelDTO>>> GetStorageCard(int wlOperator, DateTime date)
        {

            var response = await client.GetStorageCard(wlOperator, date);
            if (!response.Success) return new ResponseDTO<List<StorageCardWhitelabelDTO>>(response.Errors);


            // The client's list is returned as is, with no time conversion or mapping.
            var res = response.Data;
            return new ResponseDTO<List<StorageCardWhitelabelDTO>>(res);
        }
    }
}
