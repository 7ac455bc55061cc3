/*
 * Declares the statistics calls, each scoped by an operator id and returning a ResponseDTO list.
 * Most take a from/to DateTime range, while GetUniqueWareHistory keys on a product and a unique
 * id, and GetStorageCard takes one ultimo date.
 */
using CommonDTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Warehouse.Contracts.DTO;
using Warehouse.Contracts.StatisticDTO;

namespace ApiClients.WarehouseAPI
{
    /// <summary>
    /// Purchase, sales and movement statistics of the warehouse service for a period.
    /// </summary>
    public interface IWarehouseStatisticsClient
    {
        Task<ResponseDTO<List<IncomingStatDTO>>> GetPurchaseStatisticsSummary(int wlOperator, DateTime from, DateTime to, int? supplier);
        /// <summary>
        /// supplier and includeUniqueId have defaults, so callers may stop after productId;
        /// productId has no default and must be passed, even as null.
        /// </summary>
        Task<ResponseDTO<List<IncomingStatLineDTO>>> GetPurchaseStatistics(int wlOperator, DateTime from, DateTime to, int? productId, int? supplier = null, bool includeUniqueId = false);
        Task<ResponseDTO<List<OutgoingStatLineDTO>>> GetSalesStatistics(int wlOperator, DateTime from, DateTime to);
        Task<ResponseDTO<List<StorageMovementDTO>>> GetTransactions(int wlOperator, DateTime from, DateTime to);
        Task<ResponseDTO<List<UniqueWareStatLineDTO>>> GetUniqueWareHistory(int wlOperator, int productId, string uniqueId);
        Task<ResponseDTO<List<StorageCardWhitelabelDTO>>> GetStorageCard(int wlOperator, DateTime ultimo);
    }
}
