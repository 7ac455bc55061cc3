/*
 * Declares the warehouse statistics queries, each scoped by the wlOperator id and returning rows
 * in a ResponseDTO. It covers purchase and sale summaries, purchase lines and transactions over a
 * from-to range, the history of one unique ware of a product, and the storage card at a single
 * date.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonDTO;
using Warehouse.Contracts.DTO;
using Warehouse.Contracts.StatisticDTO;
using Warehouse.Presentations;

namespace Warehouse.Services
{
    /// <summary>
    /// Warehouse statistics used by the list view models; implemented by <see cref="StatisticService"/>.
    /// </summary>
    public interface IStatisticService
    {
        /// <summary>
        /// supplier is nullable, so summaries can span all suppliers or be narrowed to one.
        /// </summary>
        Task<ResponseDTO<List<SupplierStatistic>>> GetPurchaseSummaries(int wlOperator, DateTime from, DateTime to, int? supplier);
        /// <summary>
        /// productId and supplier are both optional filters, and includeUniqueId is passed through
        /// as given.
        /// </summary>
        Task<ResponseDTO<List<PurchaseTransaction>>> GetPurchaseStatistic(int wlOperator, DateTime from, DateTime to, int? productId, int? supplier, bool includeUniqueId);
        Task<ResponseDTO<List<SaleTransaction>>> GetSaleSummaries(int wlOperator, DateTime from, DateTime to);
        Task<ResponseDTO<List<Transaction>>> GetTransactions(int wlOperator, DateTime from, DateTime to);
        /// <summary>
        /// Unique ware history has no date range; it is looked up by product id and the uniqueWare
        /// string.
        /// </summary>
        Task<ResponseDTO<List<UniqueWareTransaction>>> GetUniqueWareHistory(int wlOperator, int productId, string uniqueWare);
        /// <summary>
        /// The storage card comes back as a contract DTO rather than a presentation type, for one
        /// date instead of a range.
        /// </summary>
        Task<ResponseDTO<List<StorageCardWhitelabelDTO>>> GetStorageCard(int wlOperator, DateTime date);
    }
}
