/*
 * Data shape of a product. It holds prices and monthly amounts with their costs, external Economic
 * ids, group membership, stock and obsolete flags, audit fields and an optional kind of unique
 * identifier drawn from IdType.
 */
using System;
using Butterfly.Contracts.Enums;

namespace Butterfly.Contracts.DTOs
{
    public class ProductDTO
    {
        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Price, MonthlyFee, CostPrice and MonthlyCost are non-nullable decimals and are 0 when
        /// unset.
        /// </summary>
        public decimal Price { get; set; }

        public decimal MonthlyFee { get; set; }

        public decimal CostPrice { get; set; }

        public decimal MonthlyCost { get; set; }

        public string EconomicProductId { get; set; }

        public bool? CreateFinancials { get; set; }

        public int ProductGroupId { get; set; }

        public bool? isStockItem { get; set; }

        public bool? Obsolete { get; set; }

        public int? OrderConfirmedCommandGroupId { get; set; }

        public bool? allowQuantityDecimal { get; set; }

        public string EconomicSubscriptionId { get; set; }

        public DateTime? Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime? LastEdit { get; set; }

        public string LastEditUser { get; set; }

        public int? SoldByCompany { get; set; }

        /// <summary>
        /// ProductUniqueId is nullable, so null is distinct from IdType.None, whose value is 0.
        /// </summary>
        public IdType? ProductUniqueId { get; set; }
    }
}
