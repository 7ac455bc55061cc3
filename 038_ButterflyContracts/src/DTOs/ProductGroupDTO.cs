/*
 * Data shape of a product group and the flags it holds for its products. These cover price and
 * monthly-fee editing and discount permissions, visibility on orders and delivery notes, and
 * transfer to economics. It also carries a sort order, audit fields and an optional nested
 * OrderTypeDTO.
 */
using System;

namespace Butterfly.Contracts.DTOs
{
    public class ProductGroupDTO
    {
        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public string Name { get; set; }

        public int? OrderTypeId { get; set; }

        public bool IsOpstart { get; set; }

        public string EcoCommisionProductNumber { get; set; }

        public bool? DisableTransferToEconomics { get; set; }

        public bool AllowPriceEdit { get; set; }

        public bool DenyDiscountOnPrice { get; set; }

        public bool AllowMonthlyFeeEdit { get; set; }

        public bool DenyDiscountOnMonthlyFee { get; set; }

        public bool SuppressOtherProductGroups { get; set; }

        public bool HideProductsOnOrders { get; set; }

        public int? Sort { get; set; }

        public bool ShowOnDeliveryNote { get; set; }

        /// <summary>
        /// Created is a non-nullable DateTime, unlike the nullable Created in ProductDTO and
        /// OrderTypeDTO, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime? LastEdit { get; set; }

        public string LastEditUser { get; set; }

        /// <summary>
        /// OrderType is separate from OrderTypeId, and nothing here keeps the two consistent, so it
        /// may be null while the id is set.
        /// </summary>
        public virtual OrderTypeDTO OrderType { get; set; }
    }
}
