using System;

namespace Mobiles.Contracts.DTOs
{
    /// <summary>
    /// How a mobile subscription is invoiced; a mobile with no invoice is not in use.
    /// </summary>
    public class MobileInvoiceDTO
    {
        public virtual int InvoiceCompanyId { get; set; }
        public virtual DateTime? InvoiceDate { get; set; }
        public virtual string InvoiceText { get; set; }
        public virtual DateTime? InvoiceClosedDate { get; set; }
        public virtual decimal? DiscountRate { get; set; }
        public virtual DateTime? CostClosedDate { get; set; }
        public virtual decimal? AddonDiscountRate { get; set; }
        public virtual int? OrderId { get; set; }
        public virtual OrderDTO Order { get; set; }
        public virtual decimal RoamingLimit { get; set; }
    }
}
